/*
 * Assembles the document menu bar. The view model becomes the DataContext, and the injected source
 * and target language selection views go into their placeholders' Content after
 * InitializeComponent has created those placeholders.
 */
using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using DeepL.Utilities.Extensions;
using DeepL.ViewModels.DocumentTranslation;
using DeepL.ViewModels.DocumentTranslation.LanguageSelection;
using DeepL.Views.DocumentTranslation.LanguageSelection;
using DeepL.Views.Helper;

namespace DeepL.Views.DocumentTranslation;

/// <summary>
/// Interaction logic for DocumentMenuBar.xaml
/// </summary>
public partial class DocumentMenuBar
{
    public DocumentMenuBar(
        IDocumentMenuBarViewModel viewModel
        , DocumentSourceSelection sourceSelection
        , DocumentTargetSelection targetSelection
    )
    {
        InitializeComponent();
        DataContext = viewModel;
        DocumentTargetSelectionPlaceholder.Content = targetSelection;
        DocumentSourceSelectionPlaceholder.Content = sourceSelection;
    }
}
