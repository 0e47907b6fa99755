/*
 * Maps feature-introduction wizard activity to an event ID for the action, and attaches the page
 * shown and what closed the wizard.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal sealed class FeatureIntroductionStatisticMapper : IStatisticMapper<FeatureIntroductionStatistic>
{
    /// <inheritdoc />
    public void Apply(FeatureIntroductionStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        // An unlisted action still gets the wizard payload, and only the event ID falls back to
        // Unset.
        statisticToSend.EventId = statisticToMap.FeatureIntroductionAction switch
        {
            FeatureIntroductionStatistic.Action.Closed => EventID.FeatureIntroductionClosed,
            FeatureIntroductionStatistic.Action.Opened => EventID.FeatureIntroductionOpened,
            FeatureIntroductionStatistic.Action.GotItButtonClicked => EventID.FeatureIntroductionGotItButtonClicked,
            _ => EventID.Unset,
        };

        // Only Page1 has a protobuf counterpart, so any other page is sent as Unset. The closing
        // trigger distinguishes the close button, the got-it button and an outside click, and is
        // Unset for any other value.
        statisticToSend.FeatureIntroductionWizardData = new FeatureIntroductionWizardData()
        {
            FeatureIntroductionPage = statisticToMap.FeatureIntroductionPage switch
            {
                FeatureIntroductionStatistic.Page.Page1 => FeatureIntroductionPage.IntroPage1,
                _ => FeatureIntroductionPage.Unset,
            },

            ClosingTrigger = statisticToMap.FeatureIntroductionClosingTrigger switch
            {
                FeatureIntroductionStatistic.ClosingTrigger.CloseButton => FeatureIntroductionClosedTrigger.CloseButton,
                FeatureIntroductionStatistic.ClosingTrigger.GotItButton => FeatureIntroductionClosedTrigger.GotItButton,
                FeatureIntroductionStatistic.ClosingTrigger.OutsideClick => FeatureIntroductionClosedTrigger.OutsideClick,
                _ => FeatureIntroductionClosedTrigger.Unset,
            },
        };
    }
}
