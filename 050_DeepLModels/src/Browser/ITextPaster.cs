using System.Threading.Tasks;

namespace DeepL.Models.Browser
{
    /// <summary>
    /// Pastes a transformed text into the request's source window; true only if it got there.
    /// </summary>
    public interface ITextPaster
    {
        Task<bool> PasteAsync(TransformedTextInfo transformedText, ITextTransformationRequest request);
    }
}
