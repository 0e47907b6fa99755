using System.Threading.Tasks;

namespace DeepL.Models.Browser
{
    /// <summary>
    /// Writes text to the clipboard; true if it is there. With retry, a clipboard held by another
    /// application is tried again a few times.
    /// </summary>
    public interface IClipboardWriter
    {
        Task<bool> WriteTextToClipboardAsync(string text, bool retry);
    }
}
