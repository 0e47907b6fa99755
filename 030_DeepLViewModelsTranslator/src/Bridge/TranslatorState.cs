using System.Globalization;

namespace DeepL.ViewModels.Translator.Bridge
{
    /// <summary>
    /// Languages and source text the translator page is set to, e.g. when a quick translation is
    /// continued in the main window.
    /// </summary>
    public class TranslatorState
    {
        public TranslatorState(CultureInfo sourceLanguage, CultureInfo targetLanguage, string sourceText)
        {
            SourceLanguage = sourceLanguage;
            TargetLanguage = targetLanguage;
            SourceText = sourceText;
        }

        public CultureInfo SourceLanguage { get; }

        public CultureInfo TargetLanguage { get; }

        public string SourceText { get; }
    }
}
