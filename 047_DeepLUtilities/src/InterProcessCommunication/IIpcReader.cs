/*
 * Declares reading one message as reference type T, with disposal.
 */
using System;

namespace DeepL.Utilities.Ipc
{
    public interface IIpcReader : IDisposable
    {
        T Read<T>() where T : class;

    }
}
