/*
 * Drives the document-translation tab's promotion banner: whether it is visible, which link text
 * it shows, and the statistics for showing and closing it. A change to the current texts, the user
 * features or the user triggers UpdatePromotionBanner on the main scheduler. That method
 * recomputes visibility from the stored close timestamp and the account kind. The close command
 * writes that timestamp through dialogConfigurationHandling, and the Pro command opens the Pro
 * site with a campaign value. SendDisplayedStatistic is not called here, so the caller decides
 * when the banner counts as displayed.
 */
using System.ComponentModel;
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using DeepL.Models.OptionsHandling;
using DeepL.Models.Oidc.Api;
using DeepL.Models.Statistics.Domain;
using DeepL.Models.Utm;
using DeepL.Utilities;
using DeepL.Utilities.Events;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.Helper;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation.Banners;

public interface IDocumentTranslatePromotionBannerViewModel : INotifyPropertyChanged
{
    bool IsPromotionBannerVisible { get; }
    string PromotionHyperlinkText { get; }
    ICommand OnCloseCommand { get; }
    ICommand OpenProCommand { get; }

    void SendDisplayedStatistic();
}

internal sealed class DocumentTranslatePromotionBannerViewModel : ViewModelBase, IDocumentTranslatePromotionBannerViewModel, IDisposable
{
    /// <summary>
    /// A closed banner stays hidden for seven days. If it is closed on day 0 at noon, a recompute
    /// on day 6 finds a gap under seven days and keeps it hidden. From day 7 at noon the &gt;= test
    /// passes again.
    /// </summary>
    private static readonly TimeSpan promotionBannerDismissTimeSpan = TimeSpan.FromDays(7);

    private readonly CompositeDisposable compositeDisposable = new ();
    private readonly ICurrentTextsViewModel currentTextsViewModel;
    private readonly IDialogConfigurationHandling dialogConfigurationHandling;
    private readonly IDateTimeOffsetSource dateTimeOffsetSource;
    private readonly IEventPublisher eventPublisher;

    private bool isPromotionBannerVisible;
    private string promotionHyperlinkText = string.Empty;

    public string PromotionHyperlinkText
    {
        get => promotionHyperlinkText;
        private set => SetAndRaisePropertyChanged(ref promotionHyperlinkText, value);
    }

    public bool IsPromotionBannerVisible
    {
        get => isPromotionBannerVisible;
        private set => SetAndRaisePropertyChanged(ref isPromotionBannerVisible, value);
    }
    public ICommand OnCloseCommand { get; }
    public ICommand OpenProCommand { get; }

    public DocumentTranslatePromotionBannerViewModel(
        ICurrentTextsViewModel currentTextsViewModel,
        ICurrentUser currentUser,
        ICurrentUserFeatures currentUserFeatures,
        IHaveMainScheduler haveMainScheduler,
        IDialogConfigurationHandling dialogConfigurationHandling,
        IDisplayExternalSites displayExternalSites,
        IDateTimeOffsetSource dateTimeOffsetSource,
        IEventPublisher eventPublisher)
    {
        this.currentTextsViewModel = currentTextsViewModel;
        this.dialogConfigurationHandling = dialogConfigurationHandling;
        this.dateTimeOffsetSource = dateTimeOffsetSource;
        this.eventPublisher = eventPublisher;

        // Stores the close time, hides the banner and sends the statistic; later recomputes in
        // UpdatePromotionBanner keep it hidden until the dismiss time span has passed.
        OnCloseCommand = new SimpleCommand(()=>
        {
            dialogConfigurationHandling.DocumentTranslationTabPromotionBannerCloseTimestamp = dateTimeOffsetSource.UtcNow;
            IsPromotionBannerVisible = false;
            PromotionHyperlinkText = string.Empty;
            eventPublisher.Publish(new TabPromotionBannerStatistic(
                TabPromotionBannerStatistic.BannerTab.DocumentTranslation,
                TabPromotionBannerStatistic.Action.Close));
        });
            
        OpenProCommand = new SimpleCommand(() =>
        {
            displayExternalSites.ShowProSite(UtmCampaign.ProUpgradePromotionBannerDocumentTranslation, ViewOpenedKind.ByLink);
        });


        // Observing CurrentTexts makes a language change recompute the banner, so the link text is
        // read again in the new language. StartWith(string.Empty) gives that source a first value
        // so CombineLatest can emit at construction. The selector discards that value.
        currentTextsViewModel.ObserveProperty(nameof(ICurrentTextsViewModel.CurrentTexts))
            .StartWith(string.Empty)
            .CombineLatest(
                currentUserFeatures.ObserveUserFeatureChanges.StartWith(currentUserFeatures.UserFeatures),
                currentUser.ObserveUserChangesAndRenews.StartWith(currentUser.User),
                (_, features, user) => new { features, user })
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(data =>
            {
                UpdatePromotionBanner(data.user, data.features);
            })
            .DisposeLaterBy(compositeDisposable);
    }

    private void UpdatePromotionBanner(IUser user, UserFeatures userFeatures)
    {
        // The banner is visible only when both conditions hold: at least seven days have passed
        // since the last close, and the user is anonymous or has a free account. A free user who
        // closed it three days ago sees nothing. A user who is neither anonymous nor free sees
        // nothing, whatever the timestamp.
        IsPromotionBannerVisible =
            dateTimeOffsetSource.UtcNow - dialogConfigurationHandling.DocumentTranslationTabPromotionBannerCloseTimestamp >= promotionBannerDismissTimeSpan
            && (user.IsAnonymous || user.IsFreeAccount);

        // The text is cleared whenever the banner is hidden, so an old link text does not stay
        // bound.
        PromotionHyperlinkText =
            IsPromotionBannerVisible
                ? DeterminePromotionHyperlinkText(userFeatures)
                : string.Empty;
    }

    private string DeterminePromotionHyperlinkText(UserFeatures userFeatures)
    {
        // Users whose Write service level is Selection get the upgrade text. Every other level
        // gets the free-trial text.
        return userFeatures.Write.ServiceLevel == UserFeaturesServiceLevel.Selection
            ? currentTextsViewModel.CurrentTexts.app_upgradeToPro
            : currentTextsViewModel.CurrentTexts.try_pro_for_free;
    }
    
    /// <summary>
    /// Publishes a Display statistic on every call, with no deduplication.
    /// </summary>
    public void SendDisplayedStatistic()
    {
        eventPublisher.Publish(new TabPromotionBannerStatistic(
                TabPromotionBannerStatistic.BannerTab.DocumentTranslation,
                TabPromotionBannerStatistic.Action.Display));
    }
    
    /// <summary>
    /// Ends the combined subscription, so later changes no longer recompute the banner.
    /// </summary>
    public void Dispose()
    {
        compositeDisposable.Dispose();
    }
}
