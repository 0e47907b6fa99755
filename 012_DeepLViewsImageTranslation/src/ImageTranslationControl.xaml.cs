using System.Windows.Controls;

namespace DeepL.Views.ImageTranslation;

/// <summary>
/// The image translation tab of the main window with its formality and glossary pickers.
/// </summary>
public partial class ImageTranslationControl : UserControl
{
    public ImageTranslationControl(ImageFormalitySelectionControl formalitySelection, ImageGlossarySelectionControl glossarySelection)
    {
        InitializeComponent();
        FormalityPlaceholder.Content = formalitySelection;
        GlossaryPlaceholder.Content = glossarySelection;
    }
}
