/*
 * Fills a Windows analytics message from a features-modal statistic in place. The user action
 * selects the event ID. Only an Appeared action also records where the modal was opened from.
 * Apply writes into the WindowsStatistic the caller passes and returns nothing, so the caller
 * keeps and sends that message afterwards.
 */
namespace DeepL.Rpc.Statistics.Mappers;

using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

internal class FeaturesModalStatisticMapper : IStatisticMapper<FeaturesModalStatistic>
{
    /// <summary>
    /// EventId is overwritten on every call. Every other field of statisticToSend is touched only
    /// in the Appeared case, so other actions leave FeatureModalDisplayData as it was.
    /// </summary>
    public void Apply(FeaturesModalStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        // Several actions feed upgrade-modal events rather than IAP ones: InactiveSubscription
        // becomes UpgradeModalDisplayed, and Scrolled becomes
        // UpgradeModalValuePropositionExpanded. An action that is not listed falls to
        // EventIdUnknown instead of throwing.
        statisticToSend.EventId = statisticToMap.UserAction switch
        {
            FeaturesModalStatistic.Action.Appeared => EventID.IapModalDisplayed,
            FeaturesModalStatistic.Action.Closed => EventID.IapModalClosed,
            FeaturesModalStatistic.Action.PurchaseClicked => EventID.IapModalBuyButtonClicked,
            FeaturesModalStatistic.Action.TrialExpiredPurchaseClicked => EventID.IapModalTrialExpiredBuyButtonClicked,
            FeaturesModalStatistic.Action.Buy => EventID.IapPaymentPageStarted,
            FeaturesModalStatistic.Action.Back => EventID.IapModalBackButtonPressed,
            FeaturesModalStatistic.Action.ValueExpanded => EventID.IapWithinModalValueSectionExpanded,
            FeaturesModalStatistic.Action.GetTrialClicked => EventID.InAppActivationButtonClicked,
            FeaturesModalStatistic.Action.InactiveSubscription => EventID.UpgradeModalDisplayed,
            FeaturesModalStatistic.Action.Scrolled => EventID.UpgradeModalValuePropositionExpanded,
            FeaturesModalStatistic.Action.TrialExpiredInactiveSubscription => EventID.UpgradeModalTrialEndedDisplayed,
            FeaturesModalStatistic.Action.TrialExpiredScrolled => EventID.UpgradeModalTrialEndedValuePropositionExpanded,
            FeaturesModalStatistic.Action.TrialExpiredLearnMoreClicked => EventID.UpgradeModalTrialEndedLearnMoreButtonClicked,
            _ => EventID.EventIdUnknown,
        };

        // Display-source data is attached only for the Appeared event, so events such as Closed or
        // Buy carry no origin.
        if (statisticToMap.UserAction == FeaturesModalStatistic.Action.Appeared)
        {
            // Welcome is reported as Onboarding, the one source whose name differs between the two
            // enums. Any source not listed here becomes Unspecified.
            statisticToSend.FeatureModalDisplayData = new FeatureModalDisplayData
            {
                DisplayFrom = statisticToMap.From switch
                {
                    FeaturesModalStatistic.OpenedFrom.DockMenuBar => DeepL.Pb.Analytics.Windows.FeatureModalDisplayFrom.DockMenuBar,
                    FeaturesModalStatistic.OpenedFrom.Main => DeepL.Pb.Analytics.Windows.FeatureModalDisplayFrom.Main,
                    FeaturesModalStatistic.OpenedFrom.Settings => DeepL.Pb.Analytics.Windows.FeatureModalDisplayFrom.Settings,
                    FeaturesModalStatistic.OpenedFrom.ScreenCapture => DeepL.Pb.Analytics.Windows.FeatureModalDisplayFrom.ScreenCapture,
                    FeaturesModalStatistic.OpenedFrom.MiniWindow => DeepL.Pb.Analytics.Windows.FeatureModalDisplayFrom.MiniWindow,
                    FeaturesModalStatistic.OpenedFrom.Welcome => DeepL.Pb.Analytics.Windows.FeatureModalDisplayFrom.Onboarding,
                    FeaturesModalStatistic.OpenedFrom.TranslationHistory => DeepL.Pb.Analytics.Windows.FeatureModalDisplayFrom.TranslationHistory,
                    _ => DeepL.Pb.Analytics.Windows.FeatureModalDisplayFrom.Unspecified,
                },
            };
        }
    }
}
