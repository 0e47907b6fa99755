using System;
using DeepL.Utilities.Logging;

namespace DeepL.Models.Translator
{
    /// <summary>
    /// A decoration for <see cref="ITextWriter"/> to wrap exceptions into a log entry.
    /// </summary>
    public class TextWriterLoggingDecorator : ITextWriter
    {
        private readonly ILogger logger;
        private readonly ITextWriter innerHandler;

        public TextWriterLoggingDecorator(ITextWriter innerHandler, ILogger logger)
        {
            this.logger = logger;
            this.innerHandler = innerHandler;
        }

        /// <summary>
        /// Copies the <paramref name="translatedText"/> into the clipboard and then attempts to paste it into the
        /// source window, if it is still active.
        /// </summary>
        /// <returns>True if the text was pasted.</returns>
        public bool Paste(TranslatedText translatedText, ITranslationRequest translationRequest)
        {
            try
            {
                // Reading Text.Length throws on null text; the catch below turns that into a
                // logged error and a false result.
                logger.Info("{MethodName}: handling #{TextLength} characters.", nameof(Paste), translatedText.Text.Length);

                return innerHandler.Paste(translatedText, translationRequest);
            }
            catch (Exception ex)
            {
                // Every exception is swallowed here, so callers see only false and never the
                // failure.
                logger.Error("{Method} failed: {Exception}", nameof(Paste), ex);
                return false;
            }
        }

        public void WriteToClipboard(TranslatedText translatedText, ITranslationRequest translationRequest)
        {
            try
            {
                // This uses an interpolated string, unlike the structured template in Paste.
                logger.Info($"{nameof(WriteToClipboard)}: handling #{translatedText.Text.Length} characters.");
                innerHandler.WriteToClipboard(translatedText, translationRequest);
            }
            catch (Exception exception)
            {
                // Clipboard write failures are logged as warnings and not rethrown, so the caller
                // gets no sign the copy failed.
                logger.Warning("{Method} failed: {Exception}", nameof(WriteToClipboard), exception);
            }
        }
    }
}
