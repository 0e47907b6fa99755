/*
 * Lays out the document list in one of two arrangements, chosen by the IsShrinkLessMode flag of
 * the shrink mode view model. Glossary button grids, document button grids and text grids add
 * themselves to three lists on Loaded and leave them on Unloaded. UpdateButtonPlacements sets row,
 * column, span and margin on every registered grid. It runs on each registration and, after the
 * first Loaded, once at start and again on every change of the flag. Clicking a glossary button
 * opens one shared glossary popup for the document held in the button's Tag.
 */
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DeepL.Utilities.Extensions;
using DeepL.ViewModels.DocumentTranslation;
using DeepL.ViewModels.DocumentTranslation.Quota;
using DeepL.ViewModels.MainWindow;
using DeepL.Views.DocumentTranslation.Glossary;
using DeepL.Views.Helper;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.Views.DocumentTranslation;

public partial class DocumentsOverview
{
    /// <summary>
    /// Holds the grids currently loaded in the item templates. UpdateButtonPlacements moves only
    /// the grids in these lists, so a grid that is not yet loaded gets its placement when its own
    /// Loaded handler adds it.
    /// </summary>
    private readonly IList<Grid> glossaryButtons = new List<Grid>();
    private readonly IList<Grid> buttonGrids = new List<Grid>();
    private readonly IList<Grid> textGrids = new List<Grid>();
    private readonly DocumentGlossarySelectionPopup glossarySelectionPopup;
    private readonly IShrinkModeViewModel shrinkModeViewModel;

    public DocumentsOverview(DocumentGlossarySelectionPopup documentGlossarySelectionPopup, IDocumentsOverviewContext context)
    {
        glossarySelectionPopup = documentGlossarySelectionPopup;
        shrinkModeViewModel = context.ShrinkModeViewModel;
        InitializeComponent();
        DataContext = context;
        // Subscribes only once, on the first Loaded. StartWith applies the current mode at once,
        // and each later IsShrinkLessMode change places every registered grid again.
        Observable
            .FromEventPattern<RoutedEventArgs>(this, "Loaded")
            .Take(1)
            .Subscribe(
                _ =>
                shrinkModeViewModel.ObserveProperty(nameof(shrinkModeViewModel.IsShrinkLessMode))
                    .StartWith(nameof(shrinkModeViewModel.IsShrinkLessMode))
                    .Subscribe(_ => UpdateButtonPlacements())
                    .DisposeLaterByWindowClose(this));
    }

    private void UpdateButtonPlacements()
    {
        // In the default mode, the glossary and document buttons sit beside the text in columns 1
        // and 2, each spanning rows 1 to 3. The text grid keeps a single column and no margin.
        if (!shrinkModeViewModel.IsShrinkLessMode)
        {
            foreach (var smallGlossaryButton in glossaryButtons)
            {
                Grid.SetRow(smallGlossaryButton, 1);
                Grid.SetColumn(smallGlossaryButton, 1);
                Grid.SetRowSpan(smallGlossaryButton, 3);
            }

            foreach (var buttonGrid in buttonGrids)
            {
                Grid.SetRow(buttonGrid, 1);
                Grid.SetColumn(buttonGrid, 2);
                Grid.SetRowSpan(buttonGrid, 3);
            }

            foreach (var textGrid in textGrids)
            {
                Grid.SetColumnSpan(textGrid, 1);
                textGrid.Margin = new Thickness(0, 0, 0, 0);
            }
        }
        else
        {
            // In shrink-less mode, both buttons move down to row 4 with a one-row span. The text
            // grid widens to three columns and gets a 10 unit bottom margin to set it apart from
            // the buttons below.
            foreach (var smallGlossaryButton in glossaryButtons)
            {
                Grid.SetRow(smallGlossaryButton, 4);
                Grid.SetColumn(smallGlossaryButton, 1);
                Grid.SetRowSpan(smallGlossaryButton, 1);
            }

            foreach (var buttonGrid in buttonGrids)
            {
                Grid.SetRow(buttonGrid, 4);
                Grid.SetColumn(buttonGrid, 2);
                Grid.SetRowSpan(buttonGrid, 1);
            }

            foreach (var textGrid in textGrids)
            {
                Grid.SetColumnSpan(textGrid, 3);
                textGrid.Margin = new Thickness(0, 0, 0, 10);
            }
        }
    }

    /// <summary>
    /// Each grid registers itself when it loads and takes the placement of the current mode.
    /// </summary>
    private void SmallGlossaryButton_OnLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is Grid grid)
        {
            glossaryButtons.Add(grid);
            UpdateButtonPlacements();
        }
    }

    private void SmallGlossaryButton_OnUnloaded(object sender, RoutedEventArgs e)
    {
        if (sender is Grid grid)
        {
            // Removal keeps the list to grids still loaded, so later mode changes skip unloaded
            // ones. A grid not in the list is simply left as it is.
            glossaryButtons.Remove(grid);
        }
    }

    private void DocumentButton_OnLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is Grid grid)
        {
            buttonGrids.Add(grid);
            UpdateButtonPlacements();
        }
    }

    private void DocumentButton_OnUnloaded(object sender, RoutedEventArgs e)
    {
        if (sender is Grid grid)
        {
            buttonGrids.Remove(grid);
        }
    }

    private void TextGrid_OnLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is Grid grid)
        {
            textGrids.Add(grid);
            UpdateButtonPlacements();
        }
    }

    private void TextGrid_OnUnloaded(object sender, RoutedEventArgs e)
    {
        if (sender is Grid grid)
        {
            textGrids.Remove(grid);
        }
    }

    private void SmallGlossaryButton_OnClick(object sender, RoutedEventArgs e)
    {
        // Only a Button whose Tag is a document view model opens the popup. Any other sender is
        // ignored.
        if (sender is Button smallGlossaryButton
            && smallGlossaryButton.Tag is IDocumentViewModel docViewModel)
        {
            ShowSmallGlossarySelectionPopup(smallGlossaryButton, docViewModel);
        }
    }

    private void ShowSmallGlossarySelectionPopup(UIElement parent, IDocumentViewModel docViewModel)
    {
        // The single popup is closed, given the new document and button, and then reopened. This
        // way, clicking another row's button while the popup is open moves the popup to that row.
        glossarySelectionPopup.IsOpen = false;
        glossarySelectionPopup.SelectedDocumentViewModel = docViewModel;
        glossarySelectionPopup.PlacementTarget = parent;
        glossarySelectionPopup.IsOpen = true;
    }
}

/// <summary>
/// Supplies the quota, translate, texts and shrink mode view models for binding. DocumentsOverview
/// also reads ShrinkModeViewModel from its context interface to drive the layout.
/// </summary>
internal class DocumentsOverviewContext(
    IDocumentTranslateQuotaViewModel quotaViewModel,
    IDocumentTranslateViewModel documentTranslateViewModel,
    ICurrentTextsViewModel currentTextsViewModel,
    IShrinkModeViewModel shrinkModeViewModel)
    : IDocumentsOverviewContext
{
    public IDocumentTranslateQuotaViewModel QuotaViewModel { get; } = quotaViewModel;
    public IDocumentTranslateViewModel DocumentTranslateViewModel { get; } = documentTranslateViewModel;
    public IShrinkModeViewModel ShrinkModeViewModel { get; } = shrinkModeViewModel;
    public ICurrentTextsViewModel CurrentTextsViewModel { get; } = currentTextsViewModel;
}
