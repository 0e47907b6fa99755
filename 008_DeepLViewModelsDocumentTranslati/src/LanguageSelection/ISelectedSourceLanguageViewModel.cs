/*
 * Contract for picking a document source language. It offers the possible languages, a nullable
 * selection and automatic detection as a separate choice. It also has recently used languages, a
 * popup with its commands, and a text for speech output.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using DeepL.Utilities.DI;
using DeepL.ViewModels.Localization;

namespace DeepL.ViewModels.DocumentTranslation.LanguageSelection;

public interface ISelectedSourceLanguageViewModel : INotifyPropertyChanged, IContainerInstance
{
    CultureViewModel[] PossibleLanguages { get; }
    /// <summary>
    /// Unlike the target selection, this value is nullable. IsAutoDetection and
    /// SelectAutoDetectionCommand give the alternative to a fixed language.
    /// </summary>
    CultureViewModel? SelectedLanguage { get; set; }
    bool IsAutoDetection { get; }
    bool IsDocumentSourceLanguagePopupOpen { get; }
    ICommand OpenDocumentSourceLanguagePopupCommand { get; }
    ICommand SelectLanguageCommand { get; }
    ICommand SelectAutoDetectionCommand { get; }

    ObservableCollection<CultureViewModel> RecentlyUsedLanguages { get; }
    bool HasRecentlyUsedLanguages { get; }

    string SelectedSourceLanguageSpeechText { get; }
}
