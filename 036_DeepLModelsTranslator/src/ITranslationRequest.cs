using System;
using DeepL.Utilities;

namespace DeepL.Models.Translator
{
    /// <summary>
    /// ActiveWindowHandle and SourceProcessId identify where a pasted translation should go back
    /// to.
    /// </summary>
    public interface ITranslationRequest
    {
        /// <summary>
        /// Gets the handle of the active window when the translation was requested.
        /// </summary>
        IntPtr ActiveWindowHandle { get; }

        /// <summary>
        /// Gets an object with info about the source process.
        /// </summary>
        ProcessInfo ProcessInfo { get; }

        /// <summary>
        /// Gets the Id of the process that is the source of the text to be translated - usually the same as the process of target application.
        /// </summary>
        int SourceProcessId { get; }

        /// <summary>
        /// Gets the text to be translated.
        /// </summary>
        string TextToTranslate { get; }
    }
}
