/*
 * Declares writing one value of any type, with disposal of the writer.
 */
using System;

namespace DeepL.Utilities.Ipc
{
    public interface IIpcWriter : IDisposable
    {
        void Write<T>(T value);
    }
}
