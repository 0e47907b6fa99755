/*
 * Backs the image-translation formality picker: it holds the chosen formality, saves every change
 * to instance preferences, and opens or closes a selection popup. The choice is restored from
 * preferences at construction and falls back to Automatic when nothing usable is saved or
 * formality is unavailable. Formality is offered only when the user's features allow it and the
 * selected target language is in the supported set. Both of these inputs are watched so that
 * bindings re-read ShowFormality. Option labels switch to polite/plain wording for Japanese
 * targets, so a target-language change re-raises every label. All subscriptions live in one
 * CompositeDisposable that Dispose releases.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using DeepL.Models.ImageTranslation;
using DeepL.Models.Localization;
using DeepL.Models.OptionsHandling;
using DeepL.Utilities.Constants;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Helper;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.ImageTranslation;
internal sealed class ImageTranslationFormalitiesViewModel : ViewModelBase, IImageTranslationFormalitiesViewModel, IContainerInstance, IDisposable
{
    private readonly Models.Oidc.Api.ICurrentUserFeatures currentUserFeatures;
    private readonly ICultures cultures;
    private readonly IImageTranslationViewModel imageTranslationViewModel;
    private readonly IInstancePreferencesHandling instancePreferencesHandling;
    private readonly CompositeDisposable compositeDisposable = new();
    /// <summary>
    /// Time of the most recent close request; IsFormalityPopupOpen uses it to ignore an open that
    /// arrives within the grace time after a close.
    /// </summary>
    private DateTimeOffset? lastFormalityPopupCloseTimestamp;

    private bool isFormalityPopupOpen;
    private ImageTranslationFormalityViewModel selectedFormality;

    public ImageTranslationFormalitiesViewModel(
        Models.Oidc.Api.ICurrentUserFeatures currentUserFeatures,
        ICultures cultures,
        IImageTranslationViewModel imageTranslationViewModel,
        IInstancePreferencesHandling instancePreferencesHandling,
        ICurrentTextsViewModel currentTextsViewModel,
        IHaveMainScheduler haveMainScheduler)
    {
        this.CurrentTextsViewModel = currentTextsViewModel;
        this.currentUserFeatures = currentUserFeatures;
        this.cultures = cultures;
        this.imageTranslationViewModel = imageTranslationViewModel;
        this.instancePreferencesHandling = instancePreferencesHandling;
        // Writes the field, not the property, so restoring neither raises change events nor writes
        // back to preferences. Example: a saved Formal with ShowFormality true restores Formal;
        // the same saved Formal while ShowFormality is false gives Automatic.
        this.selectedFormality =
            this.instancePreferencesHandling.ImageTranslationLastFormality is not ImageTranslationFormality.Unspecified
            && this.ShowFormality
                ? this.instancePreferencesHandling.ImageTranslationLastFormality.ToViewModel()
                : ImageTranslationFormalityViewModel.Automatic;

        this.OpenFormalityPopupCommand = new SimpleCommand(() =>
            this.IsFormalityPopupOpen = true);

        this.SelectFormalityCommand = new SimpleCommand<ImageTranslationFormalityViewModel>(imageTranslationFormality =>
        {
            // When formality is not shown the pick is dropped, but the popup is still closed.
            if (this.ShowFormality)
            {
                this.SelectedFormality = imageTranslationFormality;
            }

            this.IsFormalityPopupOpen = false;
        });

        // SelectedFormalityName is raised too because its text comes from the label properties,
        // which depend on the target language.
        this.imageTranslationViewModel.ObserveProperty(nameof(IImageTranslationViewModel.SelectedTargetLanguage))
            .Subscribe(_ =>
            {
                // Update formality names to use right terminology for target language
                this.RaisePropertyChanged(nameof(this.FormalFormalityName));
                this.RaisePropertyChanged(nameof(this.AutomaticFormalityName));
                this.RaisePropertyChanged(nameof(this.InformalFormalityName));
                this.RaisePropertyChanged(nameof(this.SelectedFormalityName));

                this.RaisePropertyChanged(nameof(this.ShowFormality));
            })
            .DisposeLaterBy(this.compositeDisposable);

        // Feature changes can alter CanUseFormality, so ShowFormality is re-raised, with the
        // notification delivered on the main scheduler.
        this.currentUserFeatures.ObserveUserFeatureChanges
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(_ => this.RaisePropertyChanged(nameof(this.ShowFormality)))
            .DisposeLaterBy(this.compositeDisposable);
    }

    public void Dispose()
    {
        this.compositeDisposable.Dispose();
    }

    public ICurrentTextsViewModel CurrentTextsViewModel { get; }

    public ICommand OpenFormalityPopupCommand { get; }

    public ICommand SelectFormalityCommand { get; }

    /// <summary>
    /// Computed on every read: true only when the account may use formality and the target culture
    /// is in the supported list.
    /// </summary>
    public bool ShowFormality => this.currentUserFeatures.UserFeatures.DocumentTranslation.CanUseFormality
                                 && this.cultures.FormalitySupportedLanguages.Contains(this.imageTranslationViewModel.SelectedTargetLanguage.CultureInfo);

    public ImageTranslationFormalityViewModel SelectedFormality
    {
        get => this.selectedFormality;
        private set
        {
            // Only a real change raises the name and updates the saved preference; re-selecting
            // the current value does nothing.
            if (this.SetAndRaisePropertyChanged(ref this.selectedFormality, value))
            {
                this.RaisePropertyChanged(nameof(this.SelectedFormalityName));
                this.instancePreferencesHandling.ImageTranslationLastFormality = value.ToModel();
            }
        }
    }

    /// <summary>
    /// Unspecified, or any value not listed, yields an empty string.
    /// </summary>
    public string SelectedFormalityName => this.SelectedFormality switch
    {
        ImageTranslationFormalityViewModel.Automatic => this.AutomaticFormalityName,
        ImageTranslationFormalityViewModel.Formal => this.FormalFormalityName,
        ImageTranslationFormalityViewModel.Informal => this.InformalFormalityName,
        _ => string.Empty,
    };

    public bool IsFormalityPopupOpen
    {
        get => this.isFormalityPopupOpen;
        set
        {
            // Track timestamp of last popup close event, since popup may be closed unexpectedly mouse-weel event of a
            // key press that is out of the popup's scope.
            // Closed unexpectedly means within `AppConstants.PopupCloseGraceTime` of the last open.
            if (!value)
            {
                // Every close request stamps the time, even one that does not change the state.
                this.lastFormalityPopupCloseTimestamp = DateTimeOffset.Now;
            }

            // Example: with grace time G, a close at time t followed by an open request before t+G
            // is ignored and the popup stays closed. An open after t+G goes through. Closing is
            // never blocked.
            if (value && this.lastFormalityPopupCloseTimestamp is not null && DateTimeOffset.Now - this.lastFormalityPopupCloseTimestamp <= AppConstants.PopupCloseGraceTime)
            {
                // Set popup state to open only if it was not closed within the `AppConstants.PopupCloseGraceTime` shortly after
                // it was opened.
                return;
            }

            this.SetAndRaisePropertyChanged(ref this.isFormalityPopupOpen, value);
        }
    }

    /// <summary>
    /// For a Japanese target the labels use polite/plain wording; otherwise formal/informal.
    /// </summary>
    public string FormalFormalityName => this.imageTranslationViewModel.SelectedTargetLanguage.CultureInfo.Equals(CultureInfos.Japanese)
        ? this.CurrentTextsViewModel.CurrentTexts.formality_polite
        : this.CurrentTextsViewModel.CurrentTexts.formality_formal;

    public string InformalFormalityName => this.imageTranslationViewModel.SelectedTargetLanguage.CultureInfo.Equals(CultureInfos.Japanese)
        ? this.CurrentTextsViewModel.CurrentTexts.formality_plain
        : this.CurrentTextsViewModel.CurrentTexts.formality_informal;

    public string AutomaticFormalityName => this.imageTranslationViewModel.SelectedTargetLanguage.CultureInfo.Equals(CultureInfos.Japanese)
        ? this.CurrentTextsViewModel.CurrentTexts.formality_politePlain
        : this.CurrentTextsViewModel.CurrentTexts.formality_formalInformal;
}
