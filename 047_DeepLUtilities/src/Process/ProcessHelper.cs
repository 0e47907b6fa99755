using System;
using System.Diagnostics;
using System.IO;

namespace DeepL.Utilities.Process
{
    /// <summary>
    /// Every method here swallows failures silently, so callers get no signal when nothing opens.
    /// </summary>
    public static class ProcessHelper
    {
        public static void OpenExternalWebsite(Uri uri)
        {
            try
            {
                // AbsoluteUri is used so the shell receives the fully escaped address; a relative
                // Uri throws here and is swallowed.
                System.Diagnostics.Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Missing directories are ignored without attempting a start.
        /// </summary>
        public static void OpenFolder(string directory)
        {
            if (Directory.Exists(directory))
            {
                try
                {
                    System.Diagnostics.Process.Start(new ProcessStartInfo(directory) { UseShellExecute = true });
                }
                catch (Exception)
                {
                }
            }
        }

        public static void OpenFile(string file)
        {
            if (File.Exists(file))
            {
                try
                {
                    System.Diagnostics.Process.Start(new ProcessStartInfo(file) { UseShellExecute = true });
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
