/*
 * Contract for the image-translation formality picker: commands to open the popup and to pick a
 * formality, the current choice and its display name, the popup's open state, and a label for each
 * option.
 */
using System.Windows.Input;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.ImageTranslation;
public interface IImageTranslationFormalitiesViewModel
{
    ICurrentTextsViewModel CurrentTextsViewModel { get; }

    ICommand OpenFormalityPopupCommand { get; }

    ICommand SelectFormalityCommand { get; }

    public bool ShowFormality { get; }

    ImageTranslationFormalityViewModel SelectedFormality { get; }

    string SelectedFormalityName { get; }

    bool IsFormalityPopupOpen { get; set; }

    string FormalFormalityName { get; }

    string InformalFormalityName { get; }

    string AutomaticFormalityName { get; }
}
