/*
 * Maps the button the user pressed on the business usage-limit wall to its event ID. Close, log-in
 * and sign-up each get their own event, anything else is sent as Unset, and no payload is
 * attached.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal sealed class B2BBlockUsageWallStatisticMapper : IStatisticMapper<B2BBlockUsageWallStatistic>
{
    /// <inheritdoc />
    public void Apply(B2BBlockUsageWallStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = statisticToMap.UserAction switch
        {
            B2BBlockUsageWallStatistic.Action.ClickedClose => EventID.UsageLimitA11YDialogClosed,
            B2BBlockUsageWallStatistic.Action.ClickedLogIn => EventID.UsageLimitA11YDialogClickedLogIn,
            B2BBlockUsageWallStatistic.Action.ClickedSignUp => EventID.UsageLimitA11YDialogClickedSignUp,
            _ => EventID.Unset,
        };
    }
}
