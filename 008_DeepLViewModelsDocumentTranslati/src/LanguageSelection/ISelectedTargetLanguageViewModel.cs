/*
 * Contract for picking the document target language. It offers the possible languages, a
 * non-nullable selection with no detection option, recently used languages, a popup with open and
 * select commands, and a speech text.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using DeepL.ViewModels.Localization;

namespace DeepL.ViewModels.DocumentTranslation.LanguageSelection;

public interface ISelectedTargetLanguageViewModel : INotifyPropertyChanged
{
    CultureViewModel[] PossibleLanguages { get; }
    CultureViewModel SelectedLanguage { get; set; }
    bool IsDocumentTargetLanguagePopupOpen { get; }
    ICommand OpenDocumentTargetLanguagePopupCommand { get; }
    ICommand SelectLanguageCommand { get; }

    ObservableCollection<CultureViewModel> RecentlyUsedLanguages { get; }
    bool HasRecentlyUsedLanguages { get; }

    string SelectedTargetLanguageSpeechText { get; }
}
