using System;

namespace DeepL.Models.Translator
{
    /// <summary>
    /// Carries the request a translation request handler has processed.
    /// </summary>
    public class TranslationRequestHandledEventArgs : EventArgs
    {
        public TranslationRequestHandledEventArgs(ITranslationRequest translationRequest)
        {
            TranslationRequest = translationRequest;
        }

        public ITranslationRequest TranslationRequest { get; }
    }
}
