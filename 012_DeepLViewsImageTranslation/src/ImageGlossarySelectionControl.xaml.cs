/*
 * Loads this StackPanel's XAML layout, then binds it to the supplied glossaries view model.
 */
using DeepL.Utilities;
using DeepL.ViewModels.ImageTranslation;
using System.Windows.Controls;

namespace DeepL.Views.ImageTranslation;

/// <summary>
/// Interaction logic for ImageGlossarySelectionControl.xaml
/// </summary>
public partial class ImageGlossarySelectionControl : StackPanel
{
    public ImageGlossarySelectionControl(IImageTranslationGlossariesViewModel viewModel)
    {
        InitializeComponent();
        // XAML bindings without an explicit source resolve against this glossary view model.
        DataContext = viewModel;
    }
}
