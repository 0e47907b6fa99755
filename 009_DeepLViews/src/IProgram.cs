/*
 * Exposes an Exit event and a read-only application instance id.
 */
using System;

namespace DeepL.Views
{
    public interface IProgram
    {
        event Action Exit;
        string ApplicationInstanceId { get; }
    }
}
