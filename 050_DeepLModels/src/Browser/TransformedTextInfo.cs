using System.Globalization;

namespace DeepL.Models.Browser
{
    /// <summary>
    /// A transformed (e.g. translated) text to paste, with its language and what produced it.
    /// </summary>
    public class TransformedTextInfo
    {
        public TransformedTextInfo(string text, CultureInfo targetLanguage, Trigger trigger, Selection selection)
        {
            Text = text;
            TargetLanguage = targetLanguage;
        }

        public string Text { get; }

        public CultureInfo TargetLanguage { get; }

        public enum Trigger
        {
            QuickTranslate,
        }

        public enum Selection
        {
            None,
        }
    }
}
