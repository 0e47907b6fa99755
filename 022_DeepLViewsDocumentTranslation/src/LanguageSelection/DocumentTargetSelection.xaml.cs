/*
 * Target language picker: binds its view model and resets the popup's scroll position to the top
 * whenever the popup opens.
 */
using System;
using DeepL.ViewModels.DocumentTranslation.LanguageSelection;
using DeepL.Views.Helper;
using DeepL.Views.Ui.Controls;
using JetBrains.Annotations;

namespace DeepL.Views.DocumentTranslation.LanguageSelection;

[UsedImplicitly]
public partial class DocumentTargetSelection
{
    public DocumentTargetSelection(IDocumentTargetSelectionViewModel viewModel)
    {
        InitializeComponent();

        DataContext = viewModel;
    }

    private void Popup_OnOpened(Object sender, EventArgs e)
    {
        PopupScrollViewer.ScrollToTop();
    }
}
