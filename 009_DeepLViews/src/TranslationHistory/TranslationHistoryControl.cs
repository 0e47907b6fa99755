using System.Windows.Controls;

namespace DeepL.Views.TranslationHistory
{
    /// <summary>
    /// The tab of the translation history: no part of this version brings its view, so it is a blank placeholder.
    /// </summary>
    public sealed class TranslationHistoryControl : UserControl
    {
    }
}
