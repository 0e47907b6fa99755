using System;

namespace DeepL.Views
{
    /// <summary>
    /// Disposed when the app exits (the container and what it owns).
    /// </summary>
    public interface IDisposeOnAppExit : IDisposable
    {
    }
}
