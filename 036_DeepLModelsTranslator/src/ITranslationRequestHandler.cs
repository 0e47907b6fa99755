using System;
using System.Threading.Tasks;
using DeepL.Models.Browser;

namespace DeepL.Models.Translator
{
    public interface ITranslationRequestHandler
    {
        event EventHandler<TranslationRequestHandledEventArgs> TranslationHandled;
        /// <summary>
        /// TranslationHandled is raised by implementations once a request has been processed.
        /// </summary>
        Task HandleRequestAsync(ITranslationRequest translationRequest);

        /// <summary>
        /// Hands a request from the shortcut or the popup to the translator, naming where it came from.
        /// </summary>
        Task HandleRequestAsync(ITextTransformationRequest translationRequest, TranslateRequestSource source);
    }
}
