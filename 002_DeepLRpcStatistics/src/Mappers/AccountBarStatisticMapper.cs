/*
 * Translates an account-bar user action into the matching event ID on the outgoing Windows
 * statistic, and sets nothing else on the message.
 */
#nullable enable

using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class AccountBarStatisticMapper : IStatisticMapper<AccountBarStatistic>
{
    /// <inheritdoc />
    public void Apply(AccountBarStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        // An action without a case here falls through to EventID.Unset instead of throwing. This
        // includes any enum value added later.
        statisticToSend.EventId = statisticToMap.UserAction switch
        {
            AccountBarStatistic.Action.OpenedMonthlyCharactersSettings => EventID.ViewMonthlyCharactersSettingsOpened,
            AccountBarStatistic.Action.OpenedChangePlanPage => EventID.ViewChangePlanPageOpened,
            AccountBarStatistic.Action.OpenedAccountSettings => EventID.ViewAccountSettingsOpened,
            _ => EventID.Unset,
        };
    }
}
