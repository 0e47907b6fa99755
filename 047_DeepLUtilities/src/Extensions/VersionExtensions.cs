using System;

namespace DeepL.Utilities.Extensions
{
    public static class VersionExtensions
    {
        /// <summary>
        /// "Major.Minor.Patch" from the first three parts; a missing build part counts as 0.
        /// </summary>
        public static string ToSemanticVersionString(this Version version)
        {
            return $"{version.Major}.{version.Minor}.{Math.Max(version.Build, 0)}";
        }
    }
}
