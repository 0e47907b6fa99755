using System;

namespace DeepL.Utilities.DI
{
    /// <summary>
    /// Says how the container registers a class: as a single instance, created lazily, and
    /// whether the UI may load it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RegisterAttribute : Attribute
    {
        public bool Singleton { get; set; }
        public bool Lazy { get; set; }
        public bool IsLoadableByGui { get; set; }
    }
}
