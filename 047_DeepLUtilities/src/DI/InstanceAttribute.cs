using System;

namespace DeepL.Utilities.DI
{
    /// <summary>
    /// Marks a class of which the container keeps a single instance.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class InstanceAttribute : Attribute
    {
    }
}
