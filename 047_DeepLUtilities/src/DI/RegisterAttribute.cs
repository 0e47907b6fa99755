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
        public RegisterAttribute(bool Singleton = false, bool Lazy = false, bool IsLoadableByGui = false)
        {
            this.Singleton = Singleton;
            this.Lazy = Lazy;
            this.IsLoadableByGui = IsLoadableByGui;
        }

        public bool Singleton { get; }
        public bool Lazy { get; }
        public bool IsLoadableByGui { get; }
    }
}
