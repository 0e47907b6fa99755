using System.Threading.Tasks;

namespace DeepL.ViewModels.Translator.Bridge
{
    public interface ITextTranslatorBridge
    {
        /// <summary>
        /// Sets the page's languages and translates the state's source text.
        /// </summary>
        Task ApplyTranslatorStateAsync(TranslatorState translatorState);
    }
}
