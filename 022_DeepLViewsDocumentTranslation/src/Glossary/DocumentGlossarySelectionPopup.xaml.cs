/*
 * Popup that hosts glossary selection. The glossaries view model is fixed at construction through
 * an init-only property. The popup mirrors its own open state into `IsSmallGlossaryPopupOpen` of
 * the selected document view model: Opened sets the flag, Closed clears it. When
 * `SelectedDocumentViewModel` changes, the previous document's flag is cleared. This way a
 * document that stops being selected while the popup is open does not keep reporting an open
 * popup.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DeepL.ViewModels.DocumentTranslation;
using DeepL.ViewModels.DocumentTranslation.Glossary;
using DeepL.ViewModels.Helper;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.Views.DocumentTranslation.Glossary;

public partial class DocumentGlossarySelectionPopup
{
    public static readonly DependencyProperty SelectedDocumentViewModelProperty = DependencyProperty.Register(
        nameof(SelectedDocumentViewModel),
        typeof(IDocumentViewModel),
        typeof(DocumentGlossarySelectionPopup),
        new PropertyMetadata(OnSelectedDocumentViewModelChanged)
    );

    public static readonly DependencyProperty GlossariesViewModelProperty = DependencyProperty.Register(
        nameof(GlossariesViewModel),
        typeof(IGlossariesViewModel),
        typeof(DocumentGlossarySelectionPopup),
        new PropertyMetadata(null)
    );

    public DocumentGlossarySelectionPopup(IGlossariesViewModel glossariesViewModel)
    {
        GlossariesViewModel = glossariesViewModel;
        InitializeComponent();
        Opened += OnOpened;
        Closed += OnClosed;
    }

    public IDocumentViewModel? SelectedDocumentViewModel
    {
        get { return (IDocumentViewModel?)GetValue(SelectedDocumentViewModelProperty); }
        set { SetValue(SelectedDocumentViewModelProperty, value); }
    }

    public IGlossariesViewModel GlossariesViewModel
    {
        get { return (IGlossariesViewModel)GetValue(GlossariesViewModelProperty); }
        private init { SetValue(GlossariesViewModelProperty, value); }
    }

    private static void OnSelectedDocumentViewModelChanged(
        DependencyObject d,
        DependencyPropertyChangedEventArgs e)
    {
        // `OnClosed` only updates the current document, so this step is what resets the document
        // that was replaced.
        if (e.OldValue is IDocumentViewModel dvm)
        {
            dvm.IsSmallGlossaryPopupOpen = false;
        }
    }

    private void OnClosed(object? sender, EventArgs e)
    {
        // A document must be set when the popup closes. Otherwise the null-forgiving access throws
        // `NullReferenceException`.
        SelectedDocumentViewModel!.IsSmallGlossaryPopupOpen = false;
    }

    private void OnOpened(object? sender, EventArgs e)
    {
        // The same precondition applies on opening: `SelectedDocumentViewModel` must be non-null.
        SelectedDocumentViewModel!.IsSmallGlossaryPopupOpen = true;
    }
}
