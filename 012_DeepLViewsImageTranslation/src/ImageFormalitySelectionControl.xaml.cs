/*
 * Loads this StackPanel's XAML layout, then binds it to the supplied formalities view model.
 */
using DeepL.Utilities;
using DeepL.ViewModels.ImageTranslation;
using System.Windows.Controls;

namespace DeepL.Views.ImageTranslation;

/// <summary>
/// Interaction logic for ImageFormalitySelectionControl.xaml
/// </summary>
public partial class ImageFormalitySelectionControl : StackPanel
{
    public ImageFormalitySelectionControl(IImageTranslationFormalitiesViewModel viewModel)
    {
        InitializeComponent();
        // XAML bindings without an explicit source resolve against this view model.
        DataContext = viewModel;
    }
}
