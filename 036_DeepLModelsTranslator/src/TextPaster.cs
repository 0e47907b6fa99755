using System.Threading.Tasks;
using DeepL.Models.Browser;

namespace DeepL.Models.Translator
{
    /// <summary>
    /// Pastes through the text writer, which copies the text and pastes it if the source window
    /// can be brought to the front.
    /// </summary>
    internal class TextPaster : ITextPaster
    {
        private readonly ITextWriter textWriter;

        public TextPaster(ITextWriter textWriter)
        {
            this.textWriter = textWriter;
        }

        public Task<bool> PasteAsync(TransformedTextInfo transformedText, ITextTransformationRequest request)
        {
            return Task.FromResult(textWriter.Paste(new TranslatedText(transformedText.Text, transformedText.TargetLanguage), request));
        }
    }
}
