/*
 * Describes what a view binds to when choosing a glossary for image translation: the glossary
 * list, the current choice and its name, popup commands, and flags for loading, errors and
 * visibility.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.ImageTranslation;

public interface IImageTranslationGlossariesViewModel
{
    ICurrentTextsViewModel CurrentTextsViewModel { get; }

    bool ShowGlossary { get; }

    #region Glossary popups

    ICommand OpenGlossaryPopupMenuCommand { get; }

    // No termbase
    ICommand SelectNoGlossaryCommand { get; }

    // Popup item for each termbase
    ICommand SelectGlossaryCommand { get; }

    #endregion

    // Model List of termbases
    ReadOnlyObservableCollection<IImageTranslationGlossaryViewModel> Glossaries { get; }

    bool HasGlossaries { get; }

    IImageTranslationGlossaryViewModel? SelectedGlossary { get; }

    string SelectedGlossaryName { get; }

    bool IsNoGlossarySelected { get; }

    /// <summary>
    /// This is the only settable member here, so the view can open or close the popup itself.
    /// </summary>
    bool IsGlossaryPopupOpen { get; set; }

    bool IsLoading { get; }

    bool IsLoadingError { get; }
}
