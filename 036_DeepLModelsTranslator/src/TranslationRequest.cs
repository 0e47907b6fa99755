using System;
using System.Collections.Generic;
using DeepL.Utilities;
using DeepL.Models.Browser;

namespace DeepL.Models.Translator
{
    /// <summary>
    /// Encapsulates all related information to a translation request.
    /// </summary>
    internal class TranslationRequest : ITextTransformationRequest
    {
        private readonly Lazy<ProcessInfo> processInfo;

        /// <summary>
        /// Creates a new translation request originating from <paramref name="clipboardShortcutText" />.
        /// </summary>
        public TranslationRequest(ShortcutText clipboardShortcutText)
        {
            // Values are copied once from the snapshot, so the request does not change if the
            // source object is reused.
            ActiveWindowHandle = clipboardShortcutText.ActiveWindowHandle;
            SourceProcessId = clipboardShortcutText.SourceProcessId;
            TextToTranslate = clipboardShortcutText.Text;
            // ProcessInfo is only built on first access, so requests that never ask for the
            // process name skip the lookup; the process may have exited by then.
            processInfo = new Lazy<ProcessInfo>(() => new ProcessInfo(SourceProcessId));
        }

        /// <summary>
        /// Gets the handle of the active window when the translation was requested.
        /// </summary>
        public nint ActiveWindowHandle { get; }

        /// <summary>
        /// Gets a <see cref="Utilities.ProcessInfo"/> object associated with the source process.
        /// </summary>
        public ProcessInfo ProcessInfo => processInfo.Value;

        /// <summary>
        /// Gets the Id of the process that is the source of the text to be translated - usually the same as the process of target application.
        /// </summary>
        public int SourceProcessId { get; }

        /// <summary>
        /// Gets the text to be translated.
        /// </summary>
        public string TextToTranslate { get; }

        /// <summary>
        /// The same text: the request transforms what it translates.
        /// </summary>
        public string TextToTransform => TextToTranslate;

        /// <summary>
        /// A shortcut text holds plain text only, so there are no formatted texts.
        /// </summary>
        public IReadOnlyDictionary<string, string> ClipboardFormattedTexts { get; } = new Dictionary<string, string>();
    }
}
