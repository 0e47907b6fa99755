using System;
using System.Threading.Tasks;
using DeepL.Models.Browser;
using DeepL.Utilities.DI;
using DeepL.ViewModels.Translator;

namespace DeepL.Models.Translator
{
    /// <summary>
    /// Hands a request's text to the translator page, which translates it; TranslationHandled then
    /// names the request, so its translation can be pasted or copied back to where it came from.
    /// </summary>
    internal class TranslationRequestHandler : ITranslationRequestHandler, IContainerInstance
    {
        private readonly ITranslatorBridge translatorBridge;

        public TranslationRequestHandler(ITranslatorBridge translatorBridge)
        {
            this.translatorBridge = translatorBridge;
        }

        public event EventHandler<TranslationRequestHandledEventArgs> TranslationHandled;

        public Task HandleRequestAsync(ITranslationRequest translationRequest)
        {
            return HandleAsync(translationRequest, translationRequest.TextToTranslate);
        }

        /// <summary>
        /// The shortcut and the popup hand on their requests the same way, whichever the source.
        /// </summary>
        public Task HandleRequestAsync(ITextTransformationRequest translationRequest, TranslateRequestSource source)
        {
            return HandleAsync(translationRequest, translationRequest.TextToTransform);
        }

        private async Task HandleAsync(ITranslationRequest translationRequest, string text)
        {
            await translatorBridge.TranslateAsync(text, translationRequest.ProcessInfo.DisplayName);
            TranslationHandled?.Invoke(this, new TranslationRequestHandledEventArgs(translationRequest));
        }
    }
}
