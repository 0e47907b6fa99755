using System.Windows.Controls;
using DeepL.ViewModels.ImageTranslation;

namespace DeepL.Views.ImageTranslation;

/// <summary>
/// The image translation tab of the main window with its target language, formality and glossary
/// pickers; the target language picker binds to the page's view model.
/// </summary>
public partial class ImageTranslationControl : UserControl
{
    public ImageTranslationControl(IImageTranslationViewModel viewModel, ImageFormalitySelectionControl formalitySelection, ImageGlossarySelectionControl glossarySelection)
    {
        InitializeComponent();
        DataContext = viewModel;
        FormalityPlaceholder.Content = formalitySelection;
        GlossaryPlaceholder.Content = glossarySelection;
    }
}
