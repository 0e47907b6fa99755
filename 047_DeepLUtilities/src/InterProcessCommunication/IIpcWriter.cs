using System;

namespace DeepL.Utilities.InterProcessCommunication
{
    /// <summary>
    /// Writes one typed message to a stream.
    /// </summary>
    public interface IIpcWriter : IDisposable
    {
        void Write<T>(T value);
    }
}
