/*
 * Contract for the formality picker in document translation. It covers whether the picker shows,
 * the selected value and its name, and localized names for the formal, informal and automatic
 * choices. It also has a menu with open and select commands, and an overlay with a Pro offer for
 * users who cannot use formality. WarningText is paired with HasWarningText for bindings.
 */
using System.Windows.Input;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation.Formality;

public interface IFormalitiesViewModel
{
    bool CanUserUseFormality { get; }
    bool IsFormalityForFreeOverlayOpen { get; }
    ICommand HideFormalityForFreeOverlayCommand { get; }
    ICommand TryDeepLProForFormalityCommand { get; }

    bool ShowFormality { get; }
    DocTransFormalityViewModel SelectedFormality { get; }
    string SelectedFormalityName { get; }
    string FormalFormalityName { get; }
    string InformalFormalityName { get; }
    string AutomaticFormalityName { get; }
    /// <summary>
    /// This is the only settable member, so the view can write the menu's open state back.
    /// </summary>
    bool IsFormalityOpen { get; set; }
    string WarningText { get; }
    bool HasWarningText { get; }
    ICommand OpenFormalityMenuCommand { get; }
    ICommand SelectFormalityCommand { get; }
    ICurrentTextsViewModel CurrentTextsViewModel { get; }
}
