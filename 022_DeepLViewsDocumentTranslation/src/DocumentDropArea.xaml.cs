/*
 * Hosts the document drop target. Files dropped on it are filtered by the injected file drop
 * acceptor and then handed back to it. Its info text is rebuilt from the current localized texts
 * whenever those texts change. The constructor sets the context as DataContext before
 * InitializeComponent, and it waits for the first Loaded event before subscribing to text changes.
 * Two visibility handlers pass keyboard focus between the translate and browse buttons when the
 * focused one is hidden.
 */
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.DocumentTranslation;
using DeepL.ViewModels.DocumentTranslation.Display;
using DeepL.ViewModels.DocumentTranslation.FileSize;
using DeepL.ViewModels.DocumentTranslation.Formality;
using DeepL.ViewModels.DocumentTranslation.Glossary;
using DeepL.ViewModels.DocumentTranslation.LanguageSelection;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.MainWindow;
using DeepL.Views.Helper;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.Views.DocumentTranslation;

public partial class DocumentDropArea
{
    private readonly ICurrentTextsViewModel currentTextsViewModel;
    private readonly IFileDropAcceptor fileDropAcceptor;

    public DocumentDropArea(IDocumentDropAreaContext context, IHaveMainScheduler haveMainScheduler, IFileDropAcceptor fileDropAcceptor)
    {
        currentTextsViewModel = context.CurrentTextsViewModel;
        this.fileDropAcceptor = fileDropAcceptor;
        DataContext = context;
        InitializeComponent();
        // Only the first Loaded event subscribes, so later reloads add no second subscription.
        // StartWith fires one update at once, so the text is filled before any change
        // notification. ObserveOn runs each update on the main scheduler, because the update edits
        // a TextBlock.
        Observable
            .FromEventPattern<RoutedEventArgs>(this, "Loaded")
            .Take(1)
            .Subscribe(
                _ =>
                currentTextsViewModel.ObserveProperty(nameof(currentTextsViewModel.CurrentTexts))
                    .StartWith(nameof(currentTextsViewModel.CurrentTexts))
                    .ObserveOn(haveMainScheduler.MainScheduler)
                    .Subscribe(_ => UpdateTextBlockTexts())
                    .DisposeLaterByWindowClose(this));

        // If the translate button has focus and becomes hidden, focus moves to the browse button
        // so it is not left on an invisible control. The handler below does the reverse.
        TranslateButton.IsVisibleChanged += (_, _) =>
        {
            if (TranslateButton.IsFocused && TranslateButton.Visibility != Visibility.Visible)
            {
                BrowseButton.Focus();
            }
        };

        BrowseButton.IsVisibleChanged += (_, _) =>
        {
            if (BrowseButton.IsFocused && BrowseButton.Visibility != Visibility.Visible)
            {
                TranslateButton.Focus();
            }
        };
    }

    private void UpdateTextBlockTexts()
    {
        // Builds the text from the generic drag area string plus two semi-bold runs for its
        // highlighted parts. It runs once at load and again on each CurrentTexts change.
        TranslateInfoTextBlock.ReplacePlaceholderWithInline(
            currentTextsViewModel.CurrentTexts.doctrans_drag_area_text_generic,
            new Run { Text = currentTextsViewModel.CurrentTexts.doctrans_drag_area_text_generic_bold1, FontWeight = FontWeights.SemiBold },
            new Run { Text = currentTextsViewModel.CurrentTexts.doctrans_drag_area_text_generic_bold2, FontWeight = FontWeights.SemiBold });
    }

    /// <summary>
    /// Dropped files go where the file drop acceptor sends every dropped document.
    /// </summary>
    private void DocumentDropArea_OnDrop(object sender, DragEventArgs e)
    {
        // A drag without file data yields no string array and is ignored. For files, the acceptor
        // first picks which paths to accept, and that selection is made into an array before
        // AcceptDrop.
        if (e.Data.GetData(DataFormats.FileDrop) is string[] files)
        {
            fileDropAcceptor.AcceptDrop(fileDropAcceptor.SelectFilesToAccept(files).ToArray());
        }
    }
}

/// <summary>
/// Bundles the nine view models that the drop area's XAML binds to, passing each injected instance
/// through unchanged as a get-only property.
/// </summary>
internal class DocumentDropAreaContext(
    IGlossariesViewModel glossariesViewModel,
    IDocumentTranslateViewModel documentTranslateViewModel,
    IFormalitiesViewModel formalitiesViewModel,
    ISelectedTargetLanguageViewModel selectedTargetLanguageViewModel,
    ISelectedSourceLanguageViewModel selectedSourceLanguageViewModel,
    ICurrentTextsViewModel currentTextsViewModel,
    IPendingFilesViewModel pendingFilesViewModel,
    IFileSizesViewModel fileSizesViewModel,
    IFileIconsViewModel fileIconsViewModel)
    : IDocumentDropAreaContext
{
    public IGlossariesViewModel GlossariesViewModel { get; } = glossariesViewModel;
    public IDocumentTranslateViewModel DocumentTranslateViewModel { get; } = documentTranslateViewModel;
    public IFormalitiesViewModel FormalitiesViewModel { get; } = formalitiesViewModel;
    public ISelectedTargetLanguageViewModel SelectedTargetLanguageViewModel { get; } = selectedTargetLanguageViewModel;
    public ISelectedSourceLanguageViewModel SelectedSourceLanguageViewModel { get; } = selectedSourceLanguageViewModel;
    public ICurrentTextsViewModel CurrentTextsViewModel { get; } = currentTextsViewModel;
    public IPendingFilesViewModel PendingFilesViewModel { get; } = pendingFilesViewModel;
    public IFileSizesViewModel FileSizesViewModel { get; } = fileSizesViewModel;
    public IFileIconsViewModel FileIconsViewModel { get; } = fileIconsViewModel;
}
