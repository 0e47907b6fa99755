/*
 * IsDebug is get-only and set to false in the constructor, so it always reports false.
 */
using System;

namespace DeepL.Utilities.Environment
{
    class RunMode : IRunMode
    {
        public RunMode()
        {
            IsDebug = false;
        }

        public bool IsDebug { get; }
    }
}
