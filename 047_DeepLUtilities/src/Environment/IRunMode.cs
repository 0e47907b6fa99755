/*
 * Exposes a single flag telling whether the program runs in debug mode.
 */
using System;

namespace DeepL.Utilities.Environment
{
    public interface IRunMode
    {
        bool IsDebug { get; }
    }
}
