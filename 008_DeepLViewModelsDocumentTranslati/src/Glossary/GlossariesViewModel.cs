/*
 * Keeps a Pro user's document-translation glossaries and the one chosen for translation, loading
 * them through a glossary requester and storing the chosen id in instance preferences. Loads start
 * on construction, when the document-translation tab is selected, and when the window becomes
 * visible and active on that tab. Overlapping runs are skipped, and a successful load blocks
 * reloads for a minimum interval. The selection, the saved glossary and the stored id are kept in
 * step by two setters and a subscription on SavedGlossary. Each glossary groups its termbase's
 * dictionaries into language pairs, merging a pair with its inverse into one bidirectional entry,
 * and compares equal by termbase id.
 */
using System.Collections.ObjectModel;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using DeepL.Models.Glossary;
using DeepL.Models.OptionsHandling;
using DeepL.Models.Oidc.Api;
using DeepL.Models.Statistics.Domain;
using DeepL.Utilities;
using DeepL.Utilities.Constants;
using DeepL.Utilities.DI;
using DeepL.Utilities.Events;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.MainWindow;
using MrMeeseeks.ResXToViewModelGenerator;
using ILogger = DeepL.Utilities.Logging.ILogger;

namespace DeepL.ViewModels.DocumentTranslation.Glossary;

internal sealed class GlossariesViewModel : ViewModelBase, IDisposable, IGlossariesViewModel, IContainerInstance
{
    /// <summary>
    /// Holds every subscription made in the constructor, so disposing it in Dispose stops all of
    /// them.
    /// </summary>
    private readonly CompositeDisposable compositeDisposable = new();
    private readonly ILogger logger;
    private readonly ICurrentUser currentUser;
    private readonly IGlossaryRequester glossaryRequester;
    /// <summary>
    /// Backing list for PossibleGlossaries; each load clears and refills it, so the view sees it
    /// empty while a request is in flight.
    /// </summary>
    private readonly RangeObservableCollection<GlossaryViewModel> allGlossaries = [];
    private readonly Func<Termbase, GlossaryViewModel> glossaryViewModelFactory;
    private readonly IInstancePreferencesHandling instancePreferencesHandling;
    private readonly IEventPublisher eventPublisher;
    private GlossaryViewModel? selectedGlossary;
    private bool isGlossaryPopupOpen;
    /// <summary>
    /// Time of the last close, used by IsGlossaryPopupOpen to drop an open request that follows too
    /// soon.
    /// </summary>
    private DateTimeOffset? lastGlossaryPopupCloseTimestamp;
    private bool isLoadingGlossaries;
    private bool isGlossaryLoadingError;
    private GlossaryViewModel? savedGlossary;
    /// <summary>
    /// Start time of the last load attempt, used to throttle reloads after a success.
    /// </summary>
    private DateTime? lastLoadingTimestamp;

    public ICurrentTextsViewModel CurrentTextsViewModel { get; }

    public ReadOnlyObservableCollection<GlossaryViewModel> PossibleGlossaries { get; }

    public bool HasGlossaries => allGlossaries.Any();

    public bool IsLoadingGlossaries
    {
        get => isLoadingGlossaries;
        private set => SetAndRaisePropertyChanged(ref isLoadingGlossaries, value, nameof(IsLoadingGlossaries));
    }

    public bool IsGlossaryLoadingError
    {
        get => isGlossaryLoadingError;
        private set => SetAndRaisePropertyChanged(ref isGlossaryLoadingError, value, nameof(IsGlossaryLoadingError));
    }

    public GlossaryViewModel? SavedGlossary
    {
        get => savedGlossary;
        set
        {
            // Only an actual change writes to preferences; assigning null stores a null id, which
            // clears the stored glossary.
            if (SetAndRaisePropertyChanged(ref savedGlossary, value, nameof(SavedGlossary)))
            {
                instancePreferencesHandling.DocTransLastGlossary = value?.TermbaseId;
            }
        }
    }

    public GlossaryViewModel? SelectedGlossary
    {
        get => selectedGlossary;
        set
        {
            // Selecting a glossary also makes it the saved one, which persists its id; deselecting
            // clears the stored id.
            if (SetAndRaisePropertyChanged(ref selectedGlossary, value, nameof(SelectedGlossary)))
            {
                RaisePropertyChanged(nameof(IsGlossarySelected));
                RaisePropertyChanged(nameof(IsNoGlossarySelected));

                SavedGlossary = value;
            }
        }
    }

    public bool IsGlossarySelected => SelectedGlossary is not null;

    public bool IsNoGlossarySelected => SelectedGlossary is null;

    public bool IsGlossaryPopupOpen
    {
        get => isGlossaryPopupOpen;
        set
        {
            // Every close, even of a popup that is already closed, refreshes the timestamp.
            if (!value)
            {
                lastGlossaryPopupCloseTimestamp = DateTimeOffset.Now;
            }

            // An open request arriving no later than AppConstants.PopupCloseGraceTime after a
            // close is ignored, so a close followed at once by an open leaves the popup closed; a
            // first open with no recorded close always goes through.
            if (value &&
                lastGlossaryPopupCloseTimestamp.HasValue &&
                !(DateTimeOffset.Now - lastGlossaryPopupCloseTimestamp > AppConstants.PopupCloseGraceTime))
            {
                return;
            }

            SetAndRaisePropertyChanged(ref isGlossaryPopupOpen, value, nameof(IsGlossaryPopupOpen));
        }
    }

    public ICommand TryDeepLProForGlossaryCommand { get; }

    public ICommand OpenGlossaryPopupMenuCommand { get; }

    public ICommand GlossaryItemClickCommand { get; }

    public GlossariesViewModel(
        ICurrentUser currentUser,
        IHaveMainScheduler haveMainScheduler,
        IGlossaryRequester glossaryRequester,
        IInstancePreferencesHandling instancePreferencesHandling,
        Func<Termbase, GlossaryViewModel> glossaryViewModelFactory,
        IMainWindowStateViewModel mainWindowStateViewModel,
        ICurrentTextsViewModel currentTextsViewModel,
        IEventPublisher events,
        IDisplayExternalSites displayExternalSites,
        ILogger logger)
    {
        CurrentTextsViewModel = currentTextsViewModel;
        this.logger = logger;
        this.currentUser = currentUser;
        this.glossaryRequester = glossaryRequester;
        this.glossaryViewModelFactory = glossaryViewModelFactory;
        this.instancePreferencesHandling = instancePreferencesHandling;
        eventPublisher = events;

        PossibleGlossaries = new ReadOnlyObservableCollection<GlossaryViewModel>(allGlossaries);

        TryDeepLProForGlossaryCommand = new SimpleCommand(
            () =>
            {
                // Closes the popup before the external Pro site is shown.
                IsGlossaryPopupOpen = false;
                displayExternalSites.ShowProSite(Models.Utm.UtmCampaign.GlossaryDocTrans, ViewOpenedKind.DocumentTranslationGlossary);
            });

        GlossaryItemClickCommand = new SimpleCommand(
            () =>
            {
                eventPublisher.Publish(new DocTransGlossaryStatistic(DocTransGlossaryStatistic.Kind.GlossaryManageClick));
            });

        OpenGlossaryPopupMenuCommand = new SimpleCommand(OpenGlossaryPopupMenu);

        // Set up to respond to changes in the collection.
        PossibleGlossaries.ObserveCollectionChanges()
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(_ => RaisePropertyChanged(nameof(HasGlossaries)))
            .DisposeLaterBy(compositeDisposable);

        // On a switch to a non-Pro account, the list is emptied and the selection cleared, which
        // through the SelectedGlossary setter also clears the stored glossary id.
        this.currentUser.ObserveUserChanges
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(
                change =>
                {
                    // If the user is no longer a Pro user, clear the list of glossaries.
                    if (!change.IsProAccount)
                    {
                        allGlossaries.Clear();
                        SelectedGlossary = null;
                    }
                })
            .DisposeLaterBy(compositeDisposable);
        
        // Load the glossaries when the user is logged in and the window is visible
        // and when the selected tab is the DocumentTranslation tab.
        mainWindowStateViewModel
            .ObserveProperty(nameof(IMainWindowStateViewModel.SelectedTab))
            .Where(_ => mainWindowStateViewModel.SelectedTab == MainWindowTab.DocumentTranslation)
            .Subscribe(_ => StartLoadingGlossaries())
            .DisposeLaterBy(compositeDisposable);
        
        // Covers returning to the window while already on the document-translation tab, which the
        // tab subscription above does not see because the tab does not change.
        mainWindowStateViewModel
            .ObserveProperty(nameof(IMainWindowStateViewModel.IsVisible), nameof(IMainWindowStateViewModel.IsActive))
            .Where(_ => mainWindowStateViewModel is { IsVisible: true, IsActive: true, SelectedTab: MainWindowTab.DocumentTranslation })
            .Subscribe(_ => StartLoadingGlossaries())
            .DisposeLaterBy(compositeDisposable);
        
        // After a load replaces SavedGlossary with a freshly built instance, this copies it into
        // SelectedGlossary when nothing is selected or the selection has the same termbase id; a
        // selection of a different glossary is left as it is.
        this.ObserveProperty(nameof(SavedGlossary))
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(_ =>
            {
                if (SelectedGlossary is null || 
                    Equals(SelectedGlossary.TermbaseId, SavedGlossary?.TermbaseId))
                {
                    SelectedGlossary = SavedGlossary;
                }
            })
            .DisposeLaterBy(compositeDisposable);

        // Initial load, whatever tab is showing; the guards in LoadGlossariesAsync decide whether
        // a request is actually made.
        StartLoadingGlossaries();
    }

    private void OpenGlossaryPopupMenu()
    {
        IsGlossaryPopupOpen = true;
        eventPublisher.Publish(new DocTransGlossaryStatistic(DocTransGlossaryStatistic.Kind.GlossaryDropdownClick));
    }

    private void StartLoadingGlossaries()
    {
        // Starts the load without awaiting it, so the constructor and subscription callbacks
        // return immediately.
        LoadGlossariesAsync().HandleException();
    }

    /// <summary>
    /// Guard order matters: account type first, then the in-progress flag, then the throttle.
    /// </summary>
    private async Task LoadGlossariesAsync()
    {
        // Load glossaries for Pro+ users only
        if (currentUser.User.IsFreeAccount ||
            currentUser.User.IsAnonymous)
        {
            // For free or anonymous users the list is emptied, but the current selection and saved
            // glossary are left unchanged.
            allGlossaries.Clear();
            return;
        }

        // A load already running turns this call into a no-op rather than queuing a second one.
        if (IsLoadingGlossaries)
        {
            return;
        }
        
        // Skip reloading if the last request finished successfully and was too recent.
        if (!IsGlossaryLoadingError &&
            lastLoadingTimestamp.HasValue && 
            DateTime.Now - lastLoadingTimestamp < AppConstants.GlossaryMinLoadingInterval)
        {
            return;
        }

        // The flags and timestamp are set before the first await, so a trigger arriving during the
        // request hits the in-progress guard.
        IsLoadingGlossaries = true;
        IsGlossaryLoadingError = false;
        lastLoadingTimestamp = DateTime.Now;

        try
        {
            allGlossaries.Clear();
            // The stored id is read before the request so it can be matched against the new list.
            var savedGlossaryId = instancePreferencesHandling.DocTransLastGlossary;

            var termbases = await glossaryRequester.GetTermbasesAsync(UserProduct.DocumentTranslation);
            // Glossaries are listed by title, not in the order the requester returned them.
            var vms = termbases
                .Select(glossaryViewModelFactory)
                .OrderBy(vm => vm.Title)
                .ToList();

            allGlossaries.AddRange(vms);

            // If the stored id matches no termbase, SavedGlossary becomes null, and if it was set
            // before, the stored id is cleared too.
            SavedGlossary = vms.FirstOrDefault(glossaryViewModel => Equals(savedGlossaryId, glossaryViewModel.TermbaseId));
        }
        catch (Exception e)
        {
            // On failure the list stays empty from the earlier Clear, and the error flag lets the
            // next trigger retry despite the interval.
            IsGlossaryLoadingError = true;
            logger.Warning("Exception during loading glossaries: {Exception}", e);
        }
        finally
        {
            // Reset in finally so a failure does not leave later loads blocked by the in-progress
            // guard.
            IsLoadingGlossaries = false;
        }
    }

    public void Dispose()
    {
        compositeDisposable.Dispose();
    }
}

/// <summary>
/// One source-to-target language pair of a glossary, which can be marked as usable in both
/// directions.
/// </summary>
public class GlossaryLanguagePairViewModel
{
    public System.Globalization.CultureInfo SourceLanguage { get; }

    /// <summary>
    /// Culture name in upper case; for example, en-US is shown as EN-US.
    /// </summary>
    public string SourceLanguageText => SourceLanguage.Name.ToUpper(System.Globalization.CultureInfo.InvariantCulture);

    public System.Globalization.CultureInfo TargetLanguage { get; }

    public string TargetLanguageText => TargetLanguage.Name.ToUpper(System.Globalization.CultureInfo.InvariantCulture);

    public bool IsBidirectional { get; set; }

    public GlossaryLanguagePairViewModel(TermDictionaryInfo termDictionaryInfo)
    {
        SourceLanguage = termDictionaryInfo.SourceLanguage;
        TargetLanguage = termDictionaryInfo.TargetLanguage;
    }

    /// <summary>
    /// Returns true when the pair matches the filter languages, and a blank filter on either side
    /// lets every pair through. Languages are compared by two-letter ISO code, ignoring case, so a
    /// pair en-US→de-DE matches filters "EN" and "de". With filters "de" and "en", only the
    /// backward match holds, which counts only when IsBidirectional is set.
    /// </summary>
    public bool IsFiltered(string sourceLanguageFilter, string targetLanguageFilter)
    {
        if (string.IsNullOrWhiteSpace(sourceLanguageFilter) || string.IsNullOrWhiteSpace(targetLanguageFilter))
        {
            return true;
        }

        var isForwardMatch = SourceLanguage.TwoLetterISOLanguageName.Equals(sourceLanguageFilter, StringComparison.OrdinalIgnoreCase)
            && TargetLanguage.TwoLetterISOLanguageName.Equals(targetLanguageFilter, StringComparison.OrdinalIgnoreCase);

        var isBackwardMatch = SourceLanguage.TwoLetterISOLanguageName.Equals(targetLanguageFilter, StringComparison.OrdinalIgnoreCase)
            && TargetLanguage.TwoLetterISOLanguageName.Equals(sourceLanguageFilter, StringComparison.OrdinalIgnoreCase);

        if (IsBidirectional)
        {
            return isForwardMatch || isBackwardMatch;
        }

        return isForwardMatch;
    }
}

public class GlossaryViewModel : ViewModelBase
{
    public string Title { get; }

    public bool HasMultipleLanguagePairs => LanguagePairs.Count > 1;

    public Guid TermbaseId { get; }

    public List<GlossaryLanguagePairViewModel> LanguagePairs { get; } = [];

    /// <summary>
    /// A dictionary whose inverse is already listed marks that pair as bidirectional instead of
    /// adding a new one. For dictionaries en→de, de→en and en→fr, the result is two pairs, en→de
    /// (bidirectional) and en→fr, so HasMultipleLanguagePairs is true.
    /// </summary>
    public GlossaryViewModel(Termbase termbase, Func<TermDictionaryInfo, GlossaryLanguagePairViewModel> languagePairViewModelFactory)
    {
        Title = termbase.Name;
        TermbaseId = termbase.Id;

        foreach (var termDictionary in termbase.TermDictionaryInfos)
        {
            var inversePair = FindInversePair(termDictionary);

            if (inversePair is not null)
            {
                inversePair.IsBidirectional = true;
            }
            else
            {
                LanguagePairs.Add(languagePairViewModelFactory(termDictionary));
            }
        }
    }

    /// <summary>
    /// Compares whole cultures, not two-letter codes, so en-US→de and de→en-GB are not merged.
    /// </summary>
    private GlossaryLanguagePairViewModel? FindInversePair(TermDictionaryInfo termDictionary)
    {
        return LanguagePairs.FirstOrDefault(pair =>
            pair.TargetLanguage.Equals(termDictionary.SourceLanguage) &&
            pair.SourceLanguage.Equals(termDictionary.TargetLanguage));
    }

    /// <summary>
    /// Instances built from the same termbase are equal whatever their titles or pairs, so a
    /// reloaded glossary equals the earlier instance; GetHashCode uses the same id to stay
    /// consistent.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if(obj is GlossaryViewModel glossaryViewModel)
        {
            return glossaryViewModel.TermbaseId.Equals(TermbaseId);
        }

        return false;
    }

    public override int GetHashCode()
    {
        return TermbaseId.GetHashCode();
    }
}
