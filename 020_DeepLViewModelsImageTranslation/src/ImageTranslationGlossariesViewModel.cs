/*
 * Keeps the list of Translator glossaries for image translation and the user's selection among
 * them. Loading starts, without being awaited, when the image-translation tab is selected or when
 * the window becomes visible and active while on that tab. LoadGlossariesAsync skips overlapping
 * or too-frequent loads, then merges the fetched glossaries into the existing collection by
 * termbase id. The saved glossary id from instance preferences is applied once, after the first
 * fetch that succeeds, and the commands write the id back on each pick. Feature changes refresh
 * ShowGlossary and, for free-only accounts, empty the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DeepL.Models.Glossary;
using DeepL.Models.OptionsHandling;
using DeepL.Models.Oidc.Api;
using DeepL.Utilities.Constants;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.MainWindow;
using MrMeeseeks.ResXToViewModelGenerator;
using NanoByte.Common.Collections;

namespace DeepL.ViewModels.ImageTranslation;
internal sealed class ImageTranslationGlossariesViewModel : ViewModelBase, IImageTranslationGlossariesViewModel, IContainerInstance, IDisposable
{
    private readonly CompositeDisposable compositeDisposable = new();
    private readonly IGlossaryRequester glossaryRequester;
    private readonly Func<Termbase, IImageTranslationGlossaryViewModel> glossaryViewModelFactory;
    private readonly ILogger logger;
    private readonly ICurrentUserFeatures currentUserFeatures;
    private readonly IInstancePreferencesHandling instancePreferencesHandling;
    /// <summary>
    /// Mutable backing list that only this class changes; consumers see it through the read-only
    /// Glossaries wrapper.
    /// </summary>
    private readonly ObservableCollection<IImageTranslationGlossaryViewModel> glossaries = new();

    private bool isGlossaryPopupOpen;
    private DateTimeOffset? lastGlossaryPopupCloseTimestamp;
    private IImageTranslationGlossaryViewModel? selectedGlossary;

    private bool isLoading;

    private bool isLoadingError;
    /// <summary>
    /// Set when a load starts, not when it ends; drives the minimum-interval throttle.
    /// </summary>
    private DateTimeOffset? lastLoadingTimestamp;

    /// <summary>
    /// Becomes true after the first fetch that returns, so the saved selection is restored at most
    /// once per instance.
    /// </summary>
    private bool userPrefsLoaded;

    public ImageTranslationGlossariesViewModel(
        IInstancePreferencesHandling instancePreferencesHandling,
        IGlossaryRequester glossaryRequester,
        Func<Termbase, IImageTranslationGlossaryViewModel> glossaryViewModelFactory,
        IMainWindowStateViewModel mainWindowStateViewModel,
        ICurrentTextsViewModel currentTextsViewModel,
        IHaveMainScheduler haveMainScheduler,
        ILogger logger,
        ICurrentUserFeatures userFeatures)
    {
        this.CurrentTextsViewModel = currentTextsViewModel;
        this.glossaryRequester = glossaryRequester;
        this.glossaryViewModelFactory = glossaryViewModelFactory;
        this.logger = logger;
        this.currentUserFeatures = userFeatures;
        this.instancePreferencesHandling = instancePreferencesHandling;

        this.Glossaries = new ReadOnlyObservableCollection<IImageTranslationGlossaryViewModel>(this.glossaries);

        this.OpenGlossaryPopupMenuCommand = new SimpleCommand(() =>
        {
            this.IsGlossaryPopupOpen = true;
        });
        // Also clears the saved preference, so a later restore finds no saved id.
        this.SelectNoGlossaryCommand = new SimpleCommand(() =>
        {
            this.SelectedGlossary = null;
            this.IsGlossaryPopupOpen = false;

            this.instancePreferencesHandling.ImageTranslationLastGlossary = null;
        });
        this.SelectGlossaryCommand = new SimpleCommand<IImageTranslationGlossaryViewModel>(
            selectedGlossaryViewModel =>
        {
            this.SelectedGlossary = selectedGlossaryViewModel;
            this.IsGlossaryPopupOpen = false;

            // Only the id is saved; on restore it is matched against TermbaseId in the loaded
            // list.
            this.instancePreferencesHandling.ImageTranslationLastGlossary = selectedGlossaryViewModel.TermbaseId;
        });

        this.currentUserFeatures.ObserveUserFeatureChanges
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(_ => this.RaisePropertyChanged(nameof(this.ShowGlossary)))
            .DisposeLaterBy(this.compositeDisposable);

        // Switching to free-only products empties the list and the selection; the saved preference
        // is left unchanged.
        this.currentUserFeatures.ObserveUserFeatureChanges
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(change =>
            {
                if (change.UsesOnlyFreeProducts())
                {
                    this.glossaries.Clear();
                    this.SelectedGlossary = null;
                }
            })
            .DisposeLaterBy(this.compositeDisposable);

        // HasGlossaries is computed from the collection, so each collection change re-raises it.
        this.Glossaries.ObserveCollectionChanges()
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(_ => this.RaisePropertyChanged(nameof(this.HasGlossaries)))
            .DisposeLaterBy(this.compositeDisposable);

        // Both triggers call the same guarded loader, so a second trigger while a load runs, or
        // within the minimum interval after one, is skipped.
        mainWindowStateViewModel.ObserveProperty(nameof(IMainWindowStateViewModel.SelectedTab))
            .Where(_ => mainWindowStateViewModel.SelectedTab is MainWindowTab.ImageTranslation)
            .Subscribe(_ => this.StartLoadingGlossaries())
            .DisposeLaterBy(this.compositeDisposable);

        mainWindowStateViewModel.ObserveProperty(nameof(IMainWindowStateViewModel.IsVisible), nameof(IMainWindowStateViewModel.IsActive))
            .Where(_ => mainWindowStateViewModel.IsVisible 
                        && mainWindowStateViewModel.IsActive 
                        && mainWindowStateViewModel.SelectedTab is MainWindowTab.ImageTranslation)
            .Subscribe(_ => this.StartLoadingGlossaries())
            .DisposeLaterBy(this.compositeDisposable);

        // The fallback name is a localized text, so a change of texts must re-raise
        // SelectedGlossaryName.
        currentTextsViewModel.ObserveProperty(nameof(ICurrentTextsViewModel.CurrentTexts))
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(_ => this.RaisePropertyChanged(nameof(this.SelectedGlossaryName)))
            .DisposeLaterBy(this.compositeDisposable);
    }

    public void Dispose() => this.compositeDisposable.Dispose();

    public ICurrentTextsViewModel CurrentTextsViewModel { get; }

    /// <summary>
    /// Requires Pro access to Translator; LoadGlossariesAsync also checks this and empties the list
    /// when it is false.
    /// </summary>
    public bool ShowGlossary => this.currentUserFeatures.UserFeatures.IsUsingProAccessForProduct(UserProduct.Translator);

    public ICommand OpenGlossaryPopupMenuCommand { get; }

    public ICommand SelectNoGlossaryCommand { get; }

    public ICommand SelectGlossaryCommand { get; }

    public ReadOnlyObservableCollection<IImageTranslationGlossaryViewModel> Glossaries { get; }

    public bool HasGlossaries => this.Glossaries.Any();

    public IImageTranslationGlossaryViewModel? SelectedGlossary
    {
        get => this.selectedGlossary;
        private set
        {
            // Protect against infinite recursion triggered by setting SelectedGlossary to the same value again, which
            // may happen due to bindings.
            if (Equals(this.selectedGlossary, value))
            {
                // Glossary view models compare by TermbaseId, so a different instance with the
                // same id also counts as unchanged here.
                return;
            }

            // Order matters: the old item loses its IsSelected flag before the field changes, and
            // the new item gets the flag afterwards.
            if (this.selectedGlossary is not null)
            {
                this.selectedGlossary.IsSelected = false;
            }
            this.SetAndRaisePropertyChanged(ref this.selectedGlossary, value);
            if (value is not null)
            {
                value.IsSelected = true;
            }

            this.RaisePropertyChanged(nameof(this.IsNoGlossarySelected));
            this.RaisePropertyChanged(nameof(this.SelectedGlossaryName));
        }
    }

    /// <summary>
    /// Falls back to the localized generic glossary label when nothing is selected.
    /// </summary>
    public string SelectedGlossaryName => this.selectedGlossary?.Title ?? this.CurrentTextsViewModel.CurrentTexts.doctrans_glossary;

    public bool IsNoGlossarySelected => this.selectedGlossary is null;

    public bool IsGlossaryPopupOpen
    {
        get => this.isGlossaryPopupOpen;
        set
        {
            // Track timestamp of last popup close event, since popup may be closed unexpectedly mouse-weel event of a
            // key press that is out of the popup's scope.
            // Closed unexpectedly means within `AppConstants.PopupCloseGraceTime` of the last open.
            if (!value)
            {
                this.lastGlossaryPopupCloseTimestamp = DateTimeOffset.Now;
            }

            if (value && this.lastGlossaryPopupCloseTimestamp is not null &&
                DateTimeOffset.Now - this.lastGlossaryPopupCloseTimestamp <= AppConstants.PopupCloseGraceTime)
            {
                // Set popup state to open only if it was not closed within the `AppConstants.PopupCloseGraceTime` shortly after
                // it was opened.
                return;
            }

            this.SetAndRaisePropertyChanged(ref this.isGlossaryPopupOpen, value);
        }
    }

    public bool IsLoading
    {
        get => this.isLoading;
        private set => this.SetAndRaisePropertyChanged(ref this.isLoading, value);
    }

    public bool IsLoadingError
    {
        get => this.isLoadingError;
        private set => this.SetAndRaisePropertyChanged(ref this.isLoadingError, value);
    }

    #region Loading Glossaries

    /// <summary>
    /// The returned task is handed to HandleException instead of being awaited, so callers continue
    /// immediately.
    /// </summary>
    private void StartLoadingGlossaries() => this.LoadGlossariesAsync().HandleException();

    private async Task LoadGlossariesAsync()
    {
        // Without Pro access nothing is fetched, and the list and selection are emptied.
        if (!this.ShowGlossary)
        {
            this.glossaries.Clear();
            this.SelectedGlossary = null;

            return;
        }

        // Don't allow concurrent loads
        if (this.IsLoading)
        {
            return;
        }

        // Check when last load started and return if it was recent, unless the last load failed.
        if (!this.IsLoadingError && this.lastLoadingTimestamp.HasValue && DateTimeOffset.Now - this.lastLoadingTimestamp < AppConstants.GlossaryMinLoadingInterval)
        {
            // Example: with interval I, a load started at time t blocks further loads until t+I.
            // If that load failed, IsLoadingError stays true and the next trigger loads right
            // away.
            return;
        }

        this.IsLoading = true;
        this.IsLoadingError = false;
        // The timestamp is taken before the fetch, so the interval counts from the start of a
        // request, however slow it is.
        this.lastLoadingTimestamp = DateTimeOffset.Now;
        try
        {
            // Ids are captured before the await, so the diff compares against the list as it was
            // when the load began.
            var currentGlossaryIds = this.glossaries.Select(glossary => glossary.TermbaseId).ToList();

            // Each returned termbase becomes a new view model through the factory, sorted by
            // title. Only those with a new id are added; the rest are discarded.
            var retrievedGlossaryViewModels = (await this.glossaryRequester.GetTermbasesAsync(UserProduct.Translator))
                .Select(this.glossaryViewModelFactory)
                .OrderBy(vm => vm.Title)
                .ToList();
            var retrievedGlossaryIds = retrievedGlossaryViewModels.Select(glossary => glossary.TermbaseId).ToList();

            // Because matching is by id, a glossary already in the list keeps its existing
            // view-model instance, including its IsSelected flag and the title and language pairs
            // it had when first added.
            var addGlossaries = retrievedGlossaryViewModels.Where(rvm => !currentGlossaryIds.Contains(rvm.TermbaseId)).ToList();
            var removeGlossaries = this.glossaries.Where(cvm => !retrievedGlossaryIds.Contains(cvm.TermbaseId)).ToList();

            // Add first so that binding to SelectedGlossary works properly
            this.glossaries.AddRange(addGlossaries);
            this.glossaries.Remove(removeGlossaries);

            // If a previously selected glossary is about to disappear, undo the selection first.
            // Selecting the new glossary will not happen if the previous one is not gone yet.
            if (this.SelectedGlossary is not null && !this.glossaries.Contains(this.SelectedGlossary))
            {
                this.SelectedGlossary = null;
            }

            // Runs only once a fetch succeeds. If the request throws, the flag stays false and the
            // next load tries again. A saved id not found in the list leaves nothing selected and
            // does not clear the preference.
            if (!this.userPrefsLoaded)
            {
                this.userPrefsLoaded = true;

                var savedGlossaryId = this.instancePreferencesHandling.ImageTranslationLastGlossary;
                this.SelectedGlossary = savedGlossaryId is not null
                    ? this.glossaries.FirstOrDefault(glossary => glossary.TermbaseId.Equals(savedGlossaryId))
                    : null;
            }
        }
        catch (Exception getGlossariesException)
        {
            // The error flag lets the next trigger bypass the interval throttle.
            this.IsLoadingError = true;
            this.logger.Warning("Exception during loading glossaries: {Exception}", getGlossariesException);
        }
        finally
        {
            // Always reset, so later triggers are not blocked by the concurrency guard.
            this.IsLoading = false;
        }
    }

    #endregion
}
