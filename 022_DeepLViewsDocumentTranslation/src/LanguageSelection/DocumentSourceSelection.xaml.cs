/*
 * Source language picker view: binds the injected view model and scrolls the popup's list back to
 * the top each time the popup opens.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using DeepL.Utilities.Extensions;
using DeepL.ViewModels.DocumentTranslation.LanguageSelection;
using DeepL.Views.Helper;
using DeepL.Views.Ui.Controls;
using JetBrains.Annotations;

namespace DeepL.Views.DocumentTranslation.LanguageSelection;

[UsedImplicitly]
public partial class DocumentSourceSelection
{
    public DocumentSourceSelection(IDocumentSourceSelectionViewModel viewModel)
    {
        InitializeComponent();

        DataContext = viewModel;
    }

    /// <summary>
    /// Because of this reset, a reopened popup starts at its first entry instead of where it was
    /// last scrolled.
    /// </summary>
    private void Popup_OnOpened(Object sender, EventArgs e)
    {
        PopupScrollViewer.ScrollToTop();
    }
}
