/*
 * Drives the formality picker for document translation. It tracks which option is selected, how
 * each option is labelled for the target language, whether the picker shows, and whether the user
 * may use it. Feature updates decide whether the saved preference or Automatic applies, and each
 * real change of selection is written back to instance preferences. Users without the feature get
 * an upsell overlay instead of a selection. Subscriptions to both languages, the user features and
 * the current texts re-raise dependent properties, and all of them are held in one composite
 * disposable that Dispose releases.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using DeepL.Models;
using DeepL.Models.Localization;
using DeepL.Models.OptionsHandling;
using DeepL.Utilities;
using DeepL.Utilities.Constants;
using DeepL.Utilities.DI;
using DeepL.Utilities.Events;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Scheduling;
using DeepL.Models.DocumentTranslation.Formality;
using DeepL.Models.Oidc.Api;
using DeepL.Models.Statistics.Domain;
using DeepL.Models.Utm;
using DeepL.ViewModels.DocumentTranslation.LanguageSelection;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.Helper;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation.Formality;

/// <summary>
/// Defines the formalities view model.
/// </summary>
internal sealed class FormalitiesViewModel : ViewModelBase, IFormalitiesViewModel, IContainerInstance, IDisposable
{
    public ICurrentTextsViewModel CurrentTextsViewModel { get; }

    public bool CanUserUseFormality
    {
        get => canUserUseFormality;
        private set
        {
            // A real change also raises ShowFormality, so bindings re-read it.
            if (SetAndRaisePropertyChanged(ref canUserUseFormality, value))
                RaisePropertyChanged(nameof(ShowFormality));
        }
    }

    public DocTransFormalityViewModel SelectedFormality
    {
        get => selectedFormality;
        set
        {
            // Persists and notifies only on a real change; assigning the current value writes
            // nothing to preferences.
            if (SetAndRaisePropertyChanged(ref selectedFormality, value))
            {
                instancePreferencesHandling.DocTransLastFormality = SelectedFormality.ToModel();
                RaisePropertyChanged(nameof(SelectedFormalityName));
            }
        }
    }

    public string SelectedFormalityName
    {
        get
        {
            // Any value outside the three named cases shows as an empty string.
            return SelectedFormality switch
            {
                DocTransFormalityViewModel.Automatic => AutomaticFormalityName,
                DocTransFormalityViewModel.Formal => FormalFormalityName,
                DocTransFormalityViewModel.Informal => InformalFormalityName,
                _ => string.Empty,
            };
        }
    }

    /// <summary>
    /// A Japanese target uses polite/plain wording instead of formal/informal. These labels are
    /// computed on every read and depend on the language subscription to notify bindings.
    /// </summary>
    public string FormalFormalityName =>
        selectedTargetLanguageViewModel.SelectedLanguage.CultureInfo.Equals(CultureInfos.Japanese)
            ? CurrentTextsViewModel.CurrentTexts.formality_polite
            : CurrentTextsViewModel.CurrentTexts.formality_formal;

    public string InformalFormalityName =>
        selectedTargetLanguageViewModel.SelectedLanguage.CultureInfo.Equals(CultureInfos.Japanese)
            ? CurrentTextsViewModel.CurrentTexts.formality_plain
            : CurrentTextsViewModel.CurrentTexts.formality_informal;

    public string AutomaticFormalityName =>
        selectedTargetLanguageViewModel.SelectedLanguage.CultureInfo.Equals(CultureInfos.Japanese)
            ? CurrentTextsViewModel.CurrentTexts.formality_politePlain
            : CurrentTextsViewModel.CurrentTexts.formality_formalInformal;

    public bool IsFormalityOpen
    {
        get => isFormalityOpen;
        set
        {
            // Every close, even when already closed, stamps the time used to block a quick reopen.
            if (!value)
            {
                lastFormalityPopupCloseTimestamp = DateTimeOffset.Now;
            }

            if (value)
            {
                // Reopening is ignored unless strictly more than PopupCloseGraceTime has passed
                // since the last close. If the grace time were 300 ms, an open 200 ms after a
                // close would be dropped, and one 400 ms after would go through. The first open,
                // before any close, always succeeds.
                if (lastFormalityPopupCloseTimestamp is not null
                    && !(DateTimeOffset.Now - lastFormalityPopupCloseTimestamp > AppConstants.PopupCloseGraceTime))
                    return;
            }

            SetAndRaisePropertyChanged(ref isFormalityOpen, value);
        }
    }

    public string WarningText
    {
        get => warningText;
        private set
        {
            if (SetAndRaisePropertyChanged(ref warningText, value))
                RaisePropertyChanged(nameof(HasWarningText));
        }
    }

    /// <summary>
    /// Text made only of whitespace counts as no warning.
    /// </summary>
    public bool HasWarningText => !string.IsNullOrWhiteSpace(WarningText);

    public bool IsFormalityForFreeOverlayOpen
    {
        get => isFormalityForFreeOverlayOpen;
        private set => SetAndRaisePropertyChanged(ref isFormalityForFreeOverlayOpen, value);
    }

    /// <summary>
    /// False whenever the target cannot take formality. Otherwise a null source language gives
    /// true, and a set source must support formality with this target.
    /// </summary>
    public bool ShowFormality =>
        selectedTargetLanguageViewModel.SelectedLanguage.IsSupportingFormalityAsTargetLanguage()
            ? selectedSourceLanguageViewModel.SelectedLanguage
                  ?.IsSupportingFormalityWithTargetLanguage(selectedTargetLanguageViewModel.SelectedLanguage) ?? true
            : false;

    public ICommand OpenFormalityMenuCommand { get; }

    public ICommand SelectFormalityCommand { get; }

    public ICommand HideFormalityForFreeOverlayCommand { get; }

    public ICommand TryDeepLProForFormalityCommand { get; }

    private readonly IEventPublisher eventPublisher;
    private readonly IInstancePreferencesHandling instancePreferencesHandling;
    private readonly ISelectedTargetLanguageViewModel selectedTargetLanguageViewModel;
    private readonly ISelectedSourceLanguageViewModel selectedSourceLanguageViewModel;
    private readonly CompositeDisposable compositeDisposable = new();

    /// <summary>
    /// Starts at Automatic, which is also what feature updates force when the user lacks the
    /// feature.
    /// </summary>
    private DocTransFormalityViewModel selectedFormality = DocTransFormalityViewModel.Automatic;
    private bool canUserUseFormality;
    private bool isFormalityForFreeOverlayOpen;
    private string warningText = string.Empty;
    private bool isFormalityOpen;
    /// <summary>
    /// Null until the popup is first closed; only the IsFormalityOpen setter reads it.
    /// </summary>
    private DateTimeOffset? lastFormalityPopupCloseTimestamp;

    public FormalitiesViewModel(
        IDisplayExternalSites displayExternalSites,
        IEventPublisher eventPublisher,
        IInstancePreferencesHandling instancePreferencesHandling,
        IHaveMainScheduler haveMainScheduler,
        ICurrentUserFeatures currentUserFeatures,
        ICurrentTextsViewModel currentTextsViewModel,
        ISelectedTargetLanguageViewModel selectedTargetLanguageViewModel,
        ISelectedSourceLanguageViewModel selectedSourceLanguageViewModel
    )
    {
        CurrentTextsViewModel = currentTextsViewModel;
        this.eventPublisher = eventPublisher;
        this.instancePreferencesHandling = instancePreferencesHandling;
        this.selectedTargetLanguageViewModel = selectedTargetLanguageViewModel;
        this.selectedSourceLanguageViewModel = selectedSourceLanguageViewModel;

        OpenFormalityMenuCommand = new SimpleCommand(OnOpenFormalityMenu);
        SelectFormalityCommand = new SimpleCommand<DocTransFormalityViewModel>(OnSelectFormality);
        HideFormalityForFreeOverlayCommand = new SimpleCommand(() => IsFormalityForFreeOverlayOpen = false);
        TryDeepLProForFormalityCommand = new SimpleCommand(() =>
        {
            IsFormalityForFreeOverlayOpen = false;
            displayExternalSites.ShowProSite(UtmCampaign.UpgradeFormalities, ViewOpenedKind.Document);
        });

        // language changed
        this.selectedTargetLanguageViewModel.ObserveProperty(nameof(ISelectedTargetLanguageViewModel.SelectedLanguage)).Subscribe(_ =>
        {
            // formality text depends on the selected target language
            RaisePropertyChanged(nameof(FormalFormalityName));
            // This subscription has no ObserveOn, so these notifications fire on whatever thread
            // raised the language change.
            RaisePropertyChanged(nameof(InformalFormalityName));
            RaisePropertyChanged(nameof(AutomaticFormalityName));
            RaisePropertyChanged(nameof(SelectedFormalityName));
        })
            .DisposeLaterBy(compositeDisposable);

        // A change to either language re-raises ShowFormality and recomputes the warning, on the
        // main scheduler.
        Observable
            .Merge(
                this.selectedTargetLanguageViewModel.ObserveProperty(nameof(ISelectedTargetLanguageViewModel.SelectedLanguage)),
                this.selectedSourceLanguageViewModel.ObserveProperty(nameof(ISelectedSourceLanguageViewModel.SelectedLanguage))
            )
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(_ =>
            {
                RaisePropertyChanged(nameof(ShowFormality));
                UpdateWarningText();
            })
            .DisposeLaterBy(compositeDisposable);

        // Computes the warning from the languages present at construction, without waiting for a
        // change notification.
        UpdateWarningText();

        currentUserFeatures.ObserveUserFeatureChanges.ObserveOn(haveMainScheduler.MainScheduler).Subscribe(userFeatures =>
        {
            // Assigned first, so the line below checks the new permission.
            CanUserUseFormality = userFeatures.DocumentTranslation.CanUseFormality;
            // Users without the feature are forced to Automatic. Because the setter persists real
            // changes, a saved Formal is overwritten with Automatic when the feature is lost.
            SelectedFormality = CanUserUseFormality ? this.instancePreferencesHandling.DocTransLastFormality.ToViewModel() : DocTransFormalityViewModel.Automatic;
        })
            .DisposeLaterBy(compositeDisposable);

        this.CurrentTextsViewModel.ObserveProperty(nameof(ICurrentTextsViewModel.CurrentTexts)).Subscribe(_ =>
        {
            // Keeps the shown name in step when the UI texts change.
            RaisePropertyChanged(nameof(SelectedFormalityName));
        })
            .DisposeLaterBy(compositeDisposable);
    }

    private void OnOpenFormalityMenu()
    {
        IsFormalityOpen = true;
        // Publishes the Default formality on every open, whatever is currently selected.
        eventPublisher.Publish(new DocTransFormalityStatistic(DocTransFormalityStatistic.Kind.Opened, DocTransStatisticFormality.Default));
    }

    private void OnSelectFormality(DocTransFormalityViewModel formality)
    {
        // Without the feature the pick is dropped and the upsell overlay opens instead.
        if (CanUserUseFormality)
        {
            SelectedFormality = formality;
            // The selection is applied either way, but the enum's default value publishes no
            // Chosen statistic.
            if (formality != default)
            {
                eventPublisher.Publish(new DocTransFormalityStatistic(DocTransFormalityStatistic.Kind.Chosen, SelectedFormality.ToModel().ToStatisticFormality()));
            }
        }
        else
        {
            IsFormalityForFreeOverlayOpen = true;
        }
    }

    private void UpdateWarningText()
    {
        // The warning shows only when the source is auto-detected and the target is Japanese;
        // otherwise it is cleared.
        if (selectedSourceLanguageViewModel.IsAutoDetection && selectedTargetLanguageViewModel.SelectedLanguage.CultureInfo.Equals(CultureInfos.Japanese))
        {
            WarningText = CurrentTextsViewModel.CurrentTexts.formality_koreanJapaneseWarning;
        }
        else
        {
            WarningText = string.Empty;
        }
    }

    public void Dispose()
    {
        // Ends every subscription made in the constructor.
        compositeDisposable.Dispose();
    }
}
