/*
 * Sets only the event ID of the outgoing WindowsStatistic, chosen by which sign-up or upgrade
 * button was clicked; no other field is written.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class SignUpStatisticMapper : IStatisticMapper<SignUpStatistic>
{
    public void Apply(SignUpStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        // The two image-translation actions map to upsell event IDs, and an action not listed here
        // gives EventID.None.
        statisticToSend.EventId = statisticToMap.UserAction switch
        {
            SignUpStatistic.Action.ClickedSignUpCombinedButton => EventID.SignUpCombinedButton,
            SignUpStatistic.Action.ClickedSignUpImageButton => EventID.SignUpImageButton,
            SignUpStatistic.Action.ClickedSignUpForStartButton => EventID.SignUpForStartButton,
            SignUpStatistic.Action.ClickedImageTranslationSignUpButton => EventID.ImageTranslationUpsellSignUpButton,
            SignUpStatistic.Action.ClickedImageTranslationUpgradePlanButton => EventID.ImageTranslationUpsellUpgradeButton,
            _ => EventID.None
        };
    }
}
