using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows.Input;
using DeepL.Models.Localization;
using DeepL.Models.OptionsHandling;
using DeepL.Utilities.Constants;
using DeepL.Utilities.Culture;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.Localization;
using JetBrains.Annotations;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation.LanguageSelection;

/// <summary>
/// Holds the document target language, which, unlike the source, always has a value and has no
/// auto-detection. The first value comes from the saved preference, then the UI culture, its
/// parent, English (GB), and finally the first supported target. Selecting through the command
/// closes the popup, saves the culture name, and moves the language to the front of a saved
/// recently used list of at most three entries. The popup ignores an open request for a grace time
/// after a close, and the spoken description embeds the chosen language's display name.
/// </summary>
[Instance, UsedImplicitly]
internal sealed class SelectedTargetLanguageViewModel : ViewModelBase, ISelectedTargetLanguageViewModel
{
    /// <summary>
    /// Upper bound on the recently used list; the oldest entry is dropped once a fourth is added.
    /// </summary>
    private const int maxRecentlyUsedLanguages = 3;

    private readonly IInstancePreferencesHandling instancePreferencesHandling;
    private readonly ICulturesViewModel culturesViewModel;
    private readonly ICultures cultures;
    private readonly ICurrentTextsViewModel currentTextsViewModel;
    /// <summary>
    /// Set in the constructor from LoadSavedLastTargetLanguage, whose last fallback is the first
    /// supported target.
    /// </summary>
    private CultureViewModel selectedLanguage;
    private bool isDocumentTargetLanguagePopupOpen;

    /// <summary>
    /// Last time, the popup was close.
    /// Will be used to prevent a double trigger of the popup via keyboard and the user clicks on the button.
    /// </summary>
    private DateTimeOffset? lastPopupCloseTimestamp;

    public SelectedTargetLanguageViewModel(ICurrentTextsViewModel currentTextsViewModel, IInstancePreferencesHandling instancePreferencesHandling, ICulturesViewModel culturesViewModel, ICurrentCultureInfo currentCultureInfo, ICultures cultures)
    {
        this.instancePreferencesHandling = instancePreferencesHandling;
        this.cultures = cultures;
        this.culturesViewModel = culturesViewModel;
        this.currentTextsViewModel = currentTextsViewModel;
        // The offered languages are the supported document target languages, sorted by display
        // name.
        PossibleLanguages =
            culturesViewModel.SupportedDocumentTranslationTargetLanguages.OrderBy(vm => vm.DisplayName).ToArray();

        // Written to the field, not the property, so restoring does not save the preference again
        // or raise change notifications.
        selectedLanguage = LoadSavedLastTargetLanguage(currentCultureInfo.CurrentCulture);
        OpenDocumentTargetLanguagePopupCommand = new SimpleCommand(() => IsDocumentTargetLanguagePopupOpen = true);
        SelectLanguageCommand = new SimpleCommand<CultureViewModel>(selectedCultureViewModel =>
        {
            SelectedLanguage = selectedCultureViewModel;
            IsDocumentTargetLanguagePopupOpen = false;

            AddRecentlyUsedTargetLanguage(selectedCultureViewModel);
        });

        // HasRecentlyUsedLanguages is computed, so every change to the collection must raise its
        // notification by hand.
        RecentlyUsedLanguages
            .ObserveCollectionChanges()
            .Subscribe(_ => RaisePropertyChanged(nameof(HasRecentlyUsedLanguages))).DisposeLaterBy(compositeDisposable);

        // Runs after the subscription above, so each restored entry already raises
        // HasRecentlyUsedLanguages.
        LoadRecentlyUsedTargetLanguages();
        UpdateSelectedTargetLanguageSpeechText();
    }

    /// <summary>
    /// Saved codes that cannot be resolved, or that are not supported cultures, are skipped; the
    /// rest keep their saved order.
    /// </summary>
    private void LoadRecentlyUsedTargetLanguages()
    {
        foreach (var lang in instancePreferencesHandling.RecentlyUsedDocTransTargetLanguages)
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
    /// Example with [fr, de, es]: choosing es gives [es, fr, de]; choosing it gives [it, es, fr,
    /// de], trimmed to [it, es, fr]. The list is then saved as culture names.
    /// </summary>
    private void AddRecentlyUsedTargetLanguage(CultureViewModel selectedCultureViewModel)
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

        instancePreferencesHandling.RecentlyUsedDocTransTargetLanguages = RecentlyUsedLanguages
            .Select(language => language.CultureInfo.Name)
            .ToArray();
    }

    /// <summary>
    /// Resolution order: saved preference, then UI culture, its parent culture, English (GB), and
    /// the first supported target.
    /// </summary>
    private CultureViewModel LoadSavedLastTargetLanguage(CultureInfo? currentUiCulture)
    {
        if (cultures.TryResolveLanguageCode(instancePreferencesHandling.DocTransLastTargetLanguage, out var cultureInfo))
        {
            // DeepL API currently picks PT-BR, as PT is ambiguous (see comment in CultureInfos.Portuguese)
            if (Equals(cultureInfo, CultureInfos.Portuguese))
            {
                cultureInfo = CultureInfos.PortuguesePt;
            }

            // A saved code that resolves to an unsupported culture falls through to the UI-culture
            // fallbacks below.
            var found = culturesViewModel.Find(cultureInfo);
            if (found is not null)
            {
                return found;
            }
        }

        if (currentUiCulture != null)
        {
            // Example: a UI culture not in the supported list, such as de-AT, falls back to its
            // parent de when that is supported.
            return culturesViewModel.Find(currentUiCulture) ??
                   culturesViewModel.Find(currentUiCulture.Parent) ??
                   // should already be covered via currentUiCulture.Parent, but whatever
                   culturesViewModel.Find(CultureInfos.EnglishGb) ??
                   culturesViewModel.SupportedDocumentTranslationTargetLanguages[0];
        }

        // Without a UI culture, English (GB) is tried and then the first supported target.
        return culturesViewModel.Find(CultureInfos.EnglishGb) ?? culturesViewModel.SupportedDocumentTranslationTargetLanguages[0];
    }

    /// <summary>
    /// Replaces the "{0}" placeholder in the localized phrase with the display name of the selected
    /// language.
    /// </summary>
    private void UpdateSelectedTargetLanguageSpeechText() => SelectedTargetLanguageSpeechText = currentTextsViewModel.CurrentTexts.speech_documents_chooseTargetLanguage.Replace("{0}", SelectedLanguage.DisplayName);

    public void Dispose() => compositeDisposable.Dispose();
    public CultureViewModel[] PossibleLanguages { get; }

    public bool HasRecentlyUsedLanguages => RecentlyUsedLanguages.Any();

    private string selectedTargetLanguageSpeechText = string.Empty;

    public string SelectedTargetLanguageSpeechText
    {
        get => selectedTargetLanguageSpeechText;
        private set => SetAndRaisePropertyChanged(ref selectedTargetLanguageSpeechText, value);
    }

    public CultureViewModel SelectedLanguage
    {
        get => selectedLanguage;
        set
        {
            // Side effects run only when the value really changed: the speech text is rebuilt and
            // the culture name saved.
            if (SetAndRaisePropertyChanged(ref selectedLanguage, value))
            {
                UpdateSelectedTargetLanguageSpeechText();
                instancePreferencesHandling.DocTransLastTargetLanguage = value.CultureInfo.Name;
            }
        }
    }

    /// <summary>
    /// Each close records a timestamp; an open request within AppConstants.PopupCloseGraceTime of
    /// it is dropped, so two triggers in a row open the popup once. Before the first close there is
    /// no timestamp and opening is always accepted.
    /// </summary>
    public bool IsDocumentTargetLanguagePopupOpen
    {
        get => isDocumentTargetLanguagePopupOpen;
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
                    _ = SetAndRaisePropertyChanged(ref isDocumentTargetLanguagePopupOpen, value);
                }
            }
            else
            {
                _ = SetAndRaisePropertyChanged(ref isDocumentTargetLanguagePopupOpen, value);
            }
        }
    }

    public ICommand OpenDocumentTargetLanguagePopupCommand { get; }
    public ObservableCollection<CultureViewModel> RecentlyUsedLanguages { get; } = [];
    public ICommand SelectLanguageCommand { get; }
    /// <summary>
    /// Holds the recently used collection subscription that Dispose releases.
    /// </summary>
    private readonly CompositeDisposable compositeDisposable = new();
}
