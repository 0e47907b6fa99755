/*
 * Contract for choosing a glossary. It exposes the possible glossaries as a read-only observable
 * list, the selected and the saved glossary, and loading and error flags. Commands cover the
 * popup, item clicks and a Pro offer, and changes are announced through INotifyPropertyChanged.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation.Glossary;

public interface IGlossariesViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// SavedGlossary is the only settable member; SelectedGlossary is read-only here.
    /// </summary>
    GlossaryViewModel SavedGlossary { get; set; }
    GlossaryViewModel SelectedGlossary { get; }
    bool IsGlossarySelected { get; }
    bool IsNoGlossarySelected { get; }
    bool HasGlossaries { get; }
    ReadOnlyObservableCollection<GlossaryViewModel> PossibleGlossaries { get; }
    bool IsGlossaryPopupOpen { get; }
    bool IsLoadingGlossaries { get; }
    bool IsGlossaryLoadingError { get; }

    ICommand TryDeepLProForGlossaryCommand { get; }
    ICommand OpenGlossaryPopupMenuCommand { get; }
    ICommand GlossaryItemClickCommand { get; }
    ICurrentTextsViewModel CurrentTextsViewModel { get; }
}
