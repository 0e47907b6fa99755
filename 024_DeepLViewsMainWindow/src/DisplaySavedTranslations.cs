/*
 * Builds and shows a small picker window for saved translations, then hands the chosen entry to
 * the translator page through the bridge. Display returns at once and does all its work on the
 * main scheduler. The click handler and Load share only the chosen translation and the display
 * mode captured by the closure. Load also decides whether the main window is switched to the
 * translator page first.
 */
using System.Windows;
using System.Windows.Controls;
using DeepL.Models.SavedTranslations;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.MainWindow.Display;
using DeepL.ViewModels.SavedTranslations.Display;
using DeepL.ViewModels.Translator;
using DeepL.Views.Helper;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.Views.MainWindow;

/// <summary>
/// The saved translations in their plainest form: a window listing them, newest first; the chosen one
/// is loaded into the translator page, which is brought up first when the list was opened from the menu.
/// Shown on the UI thread, as the translator page asks from its own.
/// </summary>
internal class DisplaySavedTranslations(
    IHaveMainScheduler haveMainScheduler,
    ISavedTranslationsHandling savedTranslationsHandling,
    Lazy<ITranslatorBridge> translatorBridge,
    IDisplayMainWindow displayMainWindow,
    ICurrentActiveWindow currentActiveWindow,
    ICurrentTextsViewModel currentTextsViewModel,
    ILogger logger) : IDisplaySavedTranslations
{
    /// <summary>
    /// WPF controls must be created and shown on their dispatcher thread, so the list, the button
    /// and the window are all built inside the scheduled action.
    /// </summary>
    public void Display(SavedTranslationsDisplayMode displayMode) => haveMainScheduler.MainScheduler.Schedule(() =>
    {
        var texts = currentTextsViewModel.CurrentTexts;
        var list = new ListBox { MaxHeight = 400, Margin = new Thickness(0, 0, 0, 8) };
        // Reversing the stored sequence gives the newest-first order. Each item's Tag keeps the
        // SavedTranslation itself, so the click handler gets it back without parsing the display
        // text.
        foreach (var translation in savedTranslationsHandling.SavedTranslations.Reverse())
        {
            list.Items.Add(new ListBoxItem
            {
                Content = $"{translation.SourceLanguage} → {translation.TargetLanguage}: {translation.SourceText} → {translation.TargetText}",
                Tag = translation,
            });
        }

        var load = new Button { Content = texts.dialog_ok, IsDefault = true, MinWidth = 80, HorizontalAlignment = HorizontalAlignment.Right };
        var window = new Window
        {
            Title = texts.deepl,
            Width = 480,
            SizeToContent = SizeToContent.Height,
            Content = new StackPanel { Margin = new Thickness(16), Children = { list, load } },
            Owner = currentActiveWindow.GetCurrentActiveWindow(),
        };
        load.Click += (_, _) =>
        {
            // With no selection, or an item whose Tag is not a SavedTranslation, nothing is
            // loaded, but the window still closes.
            if (list.SelectedItem is ListBoxItem { Tag: SavedTranslation chosen })
            {
                Load(chosen, displayMode);
            }

            window.Close();
        };
        window.Show();
    });

    private void Load(SavedTranslation translation, SavedTranslationsDisplayMode displayMode)
    {
        // In any other mode the current page is left as it is, and only the translation is loaded.
        if (displayMode == SavedTranslationsDisplayMode.Normal)
        {
            displayMainWindow.DisplayWindow(MainWindowPage.Translator);
        }

        // The bridge is Lazy, so it is only resolved at the first load. A failed load is logged as
        // a warning and is not rethrown to the click handler.
        translatorBridge.Value.LoadTranslation(translation)
            .HandleException(e => logger.Warning("Could not load the saved translation: {Exception}", e));
    }
}
