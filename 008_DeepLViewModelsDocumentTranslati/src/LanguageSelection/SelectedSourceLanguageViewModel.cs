using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows.Input;
using DeepL.Models.Localization;
using DeepL.Models.OptionsHandling;
using DeepL.Utilities.Constants;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.Localization;
using JetBrains.Annotations;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation.LanguageSelection;

/// <summary>
/// Holds the document source language, where null means auto-detection, and saves each change to
/// instance preferences as the culture name or "auto". The choice and the recently used list are
/// both restored from those preferences in the constructor. Picking a language through the select
/// command closes the popup and moves that language to the front of a recently used list of at most
/// three entries, which is saved again. Opening the popup is ignored for a grace time after it was
/// last closed, and a spoken description is refreshed whenever the selection changes.
/// </summary>
[Instance, UsedImplicitly]
internal sealed class SelectedSourceLanguageViewModel : ViewModelBase, ISelectedSourceLanguageViewModel
{
    /// <summary>
    /// Upper bound on the recently used list; the oldest entry is dropped once a fourth is added.
    /// </summary>
    private const int maxRecentlyUsedLanguages = 3;
    /// <summary>
    /// Value saved in preferences when auto-detection is selected; reading it back gives a null
    /// selection.
    /// </summary>
    private static readonly string autoDetectionLanguageName = "auto";

    private readonly IInstancePreferencesHandling instancePreferencesHandling;
    private readonly ICulturesViewModel culturesViewModel;
    private readonly ICultures cultures;
    private readonly ICurrentTextsViewModel currentTextsViewModel;
    /// <summary>
    /// Null means auto-detection.
    /// </summary>
    private CultureViewModel? selectedLanguage;
    private bool isDocumentSourceLanguagePopupOpen;

    /// <summary>
    /// Last time, the popup was close.
    /// </summary>
    private DateTimeOffset? lastPopupCloseTimestamp;

    public SelectedSourceLanguageViewModel(IInstancePreferencesHandling instancePreferencesHandling, ICulturesViewModel culturesViewModel, ICurrentTextsViewModel currentTextsViewModel, ICultures cultures)
    {
        this.instancePreferencesHandling = instancePreferencesHandling;
        this.cultures = cultures;
        this.culturesViewModel = culturesViewModel;
        this.currentTextsViewModel = currentTextsViewModel;
        // The offered languages are the supported document source languages, sorted by display
        // name.
        PossibleLanguages =
            culturesViewModel.SupportedDocumentTranslationSourceLanguages.OrderBy(vm => vm.DisplayName).ToArray();

        // Written to the field, not the property, so restoring does not save the preference again
        // or raise change notifications.
        selectedLanguage = LoadSavedLastSourceLanguage();
        OpenDocumentSourceLanguagePopupCommand = new SimpleCommand(() => IsDocumentSourceLanguagePopupOpen = true);
        SelectLanguageCommand = new SimpleCommand<CultureViewModel>(selectedCultureViewModel =>
        {
            SelectedLanguage = selectedCultureViewModel;
            IsDocumentSourceLanguagePopupOpen = false;

            AddRecentlyUsedSourceLanguage(selectedCultureViewModel);
        });
        // Auto-detection clears the selection, is saved as "auto" by the setter, and is never
        // added to the recently used list.
        SelectAutoDetectionCommand = new SimpleCommand(() =>
        {
            SelectedLanguage = null;
            IsDocumentSourceLanguagePopupOpen = false;
        });

        // HasRecentlyUsedLanguages is computed, so every change to the collection must raise its
        // notification by hand.
        RecentlyUsedLanguages
            .ObserveCollectionChanges()
            .Subscribe(_ => RaisePropertyChanged(nameof(HasRecentlyUsedLanguages))).DisposeLaterBy(compositeDisposable);

        // Runs after the subscription above, so each restored entry already raises
        // HasRecentlyUsedLanguages.
        LoadRecentlyUsedSourceLanguages();
        UpdateSelectedSourceLanguageSpeechText();
    }

    /// <summary>
    /// Saved codes that cannot be resolved, or that are not supported cultures, are skipped; the
    /// rest keep their saved order.
    /// </summary>
    private void LoadRecentlyUsedSourceLanguages()
    {
        foreach (var lang in instancePreferencesHandling.RecentlyUsedDocTransSourceLanguages)
        {
            if (cultures.TryResolveLanguageCode(lang, out var cultureInfo))
            {
                var vm = culturesViewModel.Find(cultureInfo);
                if (vm is not null)
                {
                    RecentlyUsedLanguages.Add(vm);
                }
            }
        }
    }

    /// <summary>
    /// Move-to-front update. Example with [fr, de, es]: choosing de gives [de, fr, es]; choosing it
    /// gives [it, de, fr, es], trimmed to [it, de, fr]. The whole list is then saved as culture
    /// names.
    /// </summary>
    private void AddRecentlyUsedSourceLanguage(CultureViewModel selectedCultureViewModel)
    {
        if (RecentlyUsedLanguages.Contains(selectedCultureViewModel))
        {
            RecentlyUsedLanguages.Remove(selectedCultureViewModel);
        }

        RecentlyUsedLanguages.Insert(0, selectedCultureViewModel);

        if (RecentlyUsedLanguages.Count > maxRecentlyUsedLanguages)
        {
            RecentlyUsedLanguages.RemoveAt(RecentlyUsedLanguages.Count - 1);
        }

        instancePreferencesHandling.RecentlyUsedDocTransSourceLanguages = RecentlyUsedLanguages
            .Select(language => language.CultureInfo.Name)
            .ToArray();
    }

    private CultureViewModel? LoadSavedLastSourceLanguage()
    {
        // "auto" or a blank value restores auto-detection.
        if (instancePreferencesHandling.DocTransLastSourceLanguage.Equals(autoDetectionLanguageName) || string.IsNullOrWhiteSpace(instancePreferencesHandling.DocTransLastSourceLanguage))
        {
            return null;
        }

        // A code that cannot be resolved or is not supported also falls back to auto-detection
        // (null).
        if (cultures.TryResolveLanguageCode(instancePreferencesHandling.DocTransLastSourceLanguage, out var cultureInfo))
        {
            var found = culturesViewModel.Find(cultureInfo);
            if (found is not null)
            {
                return found;
            }
        }

        return null;
    }

    /// <summary>
    /// Picks the auto-detection phrase or the general choose-language phrase depending on whether a
    /// language is selected.
    /// </summary>
    private void UpdateSelectedSourceLanguageSpeechText() => SelectedSourceLanguageSpeechText = IsAutoDetection ? currentTextsViewModel.CurrentTexts.speech_documents_chooseSourceLanguageAuto : currentTextsViewModel.CurrentTexts.speech_documents_chooseSourceLanguage;

    public void Dispose() => compositeDisposable.Dispose();
    public CultureViewModel[] PossibleLanguages { get; }

    public bool HasRecentlyUsedLanguages => RecentlyUsedLanguages.Any();

    private string selectedSourceLanguageSpeechText = string.Empty;

    public string SelectedSourceLanguageSpeechText
    {
        get => selectedSourceLanguageSpeechText;
        private set => SetAndRaisePropertyChanged(ref selectedSourceLanguageSpeechText, value);
    }

    public CultureViewModel? SelectedLanguage
    {
        get => selectedLanguage;
        set
        {
            // Side effects run only when the value really changed, so setting the same language
            // again saves nothing.
            if (SetAndRaisePropertyChanged(ref selectedLanguage, value))
            {
                UpdateSelectedSourceLanguageSpeechText();
                instancePreferencesHandling.DocTransLastSourceLanguage = value?.CultureInfo.Name ?? autoDetectionLanguageName;
                RaisePropertyChanged(nameof(IsAutoDetection));
            }
        }
    }

    public bool IsAutoDetection => SelectedLanguage is null;

    /// <summary>
    /// Each close records a timestamp; an open request within AppConstants.PopupCloseGraceTime of
    /// that close is dropped, so a close followed straight by a second open trigger does not reopen
    /// it. Before the first close there is no timestamp and opening is always accepted.
    /// </summary>
    public bool IsDocumentSourceLanguagePopupOpen
    {
        get => isDocumentSourceLanguagePopupOpen;
        set
        {
            if (!value)
            {
                lastPopupCloseTimestamp = DateTimeOffset.Now;
            }

            // Check for double / wrong trigger of OPEN of the popup
            if (value && lastPopupCloseTimestamp is not null)
            {
                var popupCloseTimeSpan = DateTimeOffset.Now - lastPopupCloseTimestamp;
                // Only a gap strictly longer than the grace time lets the popup open; otherwise
                // the request leaves the state unchanged.
                if (popupCloseTimeSpan > AppConstants.PopupCloseGraceTime)
                {
                    _ = SetAndRaisePropertyChanged(ref isDocumentSourceLanguagePopupOpen, value);
                }
            }
            else
            {
                _ = SetAndRaisePropertyChanged(ref isDocumentSourceLanguagePopupOpen, value);
            }
        }
    }

    public ICommand OpenDocumentSourceLanguagePopupCommand { get; }
    public ObservableCollection<CultureViewModel> RecentlyUsedLanguages { get; } = [];
    public ICommand SelectLanguageCommand { get; }
    public ICommand SelectAutoDetectionCommand { get; }
    private readonly CompositeDisposable compositeDisposable = new();
}
