/*
 * Contract for choosing the document target language. It covers the full language list, the
 * current choice, a popup with its open and select commands, and a recent-language list. Whether
 * that list is empty is also exposed, with change notifications, for binding.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using DeepL.ViewModels.Localization;

namespace DeepL.ViewModels.DocumentTranslation
{
    public interface ISelectedTargetLanguageViewModel : INotifyPropertyChanged
    {
        CultureViewModel[] PossibleLanguages { get; }
        CultureViewModel SelectedLanguage { get; set; }
        bool IsDocumentTargetLanguagePopupOpen { get; }
        ICommand OpenDocumentTargetLanguagePopupCommand { get; }
        ICommand SelectLanguageCommand { get; }
        ObservableCollection<CultureViewModel> RecentlyUsedLanguages { get; }
        bool HasRecentlyUsedLanguages { get; }
    }
}
