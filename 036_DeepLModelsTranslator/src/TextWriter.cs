using System;
using DeepL.Utilities.Native;

namespace DeepL.Models.Translator
{
    /// <summary>
    /// Handles clipboard transfer of translated text.
    /// </summary>
    internal class TextWriter : ITextWriter
    {
        private readonly IClipboardNative clipboardNative;
        private readonly ITextTransformer textTransformer;
        private readonly INativeMethods nativeMethods;

        public TextWriter(IClipboardNative clipboardNative, INativeMethods nativeMethods, ITextTransformer textTransformer)
        {
            this.clipboardNative = clipboardNative;
            this.nativeMethods = nativeMethods;
            this.textTransformer = textTransformer;
        }

        /// <summary>
        /// Copies the transformed <paramref name="text"/> into the clipboard and then attempts to paste it into the
        /// window with the <paramref name="targetWindowHandle"/>, if the window is still active.
        /// </summary>
        private bool Paste(string text, IntPtr targetWindowHandle)
        {
            // check if window is still the same, because the user might have shifted alt+tabbed while waiting for the translation
            // if it is still the same window we re-focus it (we lose focus while waiting for the translation response)
            if (!IsValidText(text))
            {
                return false;
            }

            // The clipboard is written before focusing, so the text stays on the clipboard even
            // when the window cannot be brought forward.
            clipboardNative.Copy(text);

            // Paste is only sent after the target window is in the foreground; otherwise
            // keystrokes would land in whatever window has focus.
            var ok = nativeMethods.SetForegroundWindow(targetWindowHandle);
            if (ok)
            {
                // in case of SetForegroundWindow success, paste translation
                clipboardNative.Paste();
                return true;
            }

            // False means the text was copied but not pasted.
            return false;
        }

        /// <summary>
        /// Copies the <paramref name="translatedText"/> into the clipboard and then attempts to paste it into the
        /// source window, if it is still active.
        /// </summary>
        /// <returns>True if the text was pasted.</returns>
        public bool Paste(TranslatedText translatedText, ITranslationRequest translationRequest)
        {
            // Empty or null translations are rejected before transforming, so no footer or
            // newlines are ever pasted alone.
            if (!IsValidText(translatedText.Text))
            {
                return false;
            }

            return Paste(
                textTransformer.TransformPasteText(translatedText, translationRequest),
                translationRequest?.ActiveWindowHandle ?? IntPtr.Zero);
        }

        public void WriteToClipboard(TranslatedText translatedText, ITranslationRequest translationRequest)
        {
            // Null or empty text leaves the clipboard unchanged.
            if (!IsValidText(translatedText.Text))
            {
                return;
            }

            var translatedTextWithFooter = textTransformer.TransformCopyText(translatedText, translationRequest);
            clipboardNative.Copy(translatedTextWithFooter);
        }

        private static bool IsValidText(string text)
        {
            return !string.IsNullOrEmpty(text);
        }
    }
}
