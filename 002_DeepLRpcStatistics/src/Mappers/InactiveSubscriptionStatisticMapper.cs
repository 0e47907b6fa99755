/*
 * Turns an inactive-subscription statistic into an event ID alone. Displayed and
 * GetTrialByPasswordClicked get their own IDs, and any other action becomes EventIdUnknown. No
 * payload data is attached.
 */
namespace DeepL.Rpc.Statistics.Mappers;

using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

internal sealed class InactiveSubscriptionStatisticMapper : IStatisticMapper<InactiveSubscriptionStatistic>
{
    public void Apply(InactiveSubscriptionStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = statisticToMap.UserAction switch
        {
            InactiveSubscriptionStatistic.Action.Displayed => EventID.InactiveSubscriptionDisplayed,
            InactiveSubscriptionStatistic.Action.GetTrialByPasswordClicked => EventID.InactiveSubscriptionGetTrialClicked,
            _ => EventID.EventIdUnknown,
        };
    }
}
