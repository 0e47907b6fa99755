/*
 * Backs the upgrade banner in document translation. It passes the shared localized texts through
 * and offers one command that leads to the Pro site. It subscribes to nothing and keeps no state
 * beyond its two properties.
 */
using System.Windows.Input;
using DeepL.Models.Statistics.Domain;
using DeepL.Models.Utm;
using DeepL.Utilities.DI;
using DeepL.Utilities.Events;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.Helper;
using MrMeeseeks.ResXToViewModelGenerator;

#nullable enable

namespace DeepL.ViewModels.DocumentTranslation.Banners;

public interface IDocumentTranslateUpgradeBannerViewModel
{
    public ICurrentTextsViewModel CurrentTextsViewModel { get; }
    public ICommand UpgradeDeepLProSubscriptionCommand { get; }
}

internal class DocumentTranslateUpgradeBannerViewModel : IDocumentTranslateUpgradeBannerViewModel, IContainerInstance
{
    public ICurrentTextsViewModel CurrentTextsViewModel { get; }
    public ICommand UpgradeDeepLProSubscriptionCommand { get; }

    public DocumentTranslateUpgradeBannerViewModel(
        IEventPublisher events,
        IDisplayExternalSites displayExternalSites,
        ICurrentTextsViewModel currentTextsViewModel)
    {
        CurrentTextsViewModel = currentTextsViewModel;
            
        // The click statistic is published before the site is opened, so it is recorded even if
        // ShowProSite throws. The campaign value differs from the one the promotion banner uses.
        UpgradeDeepLProSubscriptionCommand = new SimpleCommand(() =>
        {
            events.Publish(new DocumentTranslationStatistic(DocumentTranslationStatisticKind.UpgradeDeepLProSubscriptionClicked, ViewOpenedKind.ByLink));
            displayExternalSites.ShowProSite(UtmCampaign.UpgradeInDocumentTranslation, ViewOpenedKind.ByLink);
        });
    }
}
