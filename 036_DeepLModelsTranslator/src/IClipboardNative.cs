/*
 * Clipboard access used by TextWriter: Copy first, then Paste only after refocusing the target
 * window succeeds.
 */
namespace DeepL.Models.Translator
{
    public interface IClipboardNative
    {
        void Copy(string text);
        void Paste();
    }
}
