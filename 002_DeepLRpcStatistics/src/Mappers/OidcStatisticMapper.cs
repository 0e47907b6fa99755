/*
 * Maps an OIDC sign-in statistic to a Windows analytics event plus an AccountData payload. The
 * payload holds the account id and whether the step counted as automatic.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;
using ActionType = DeepL.Models.Statistics.Domain.OidcStatistic.Action;
using EventIDType = DeepL.Pb.Analytics.Windows.EventID;

namespace DeepL.Rpc.Statistics.Mappers;

internal sealed class OidcStatisticMapper : IStatisticMapper<OidcStatistic>
{
    public void Apply(OidcStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        // Sent and BrowserSent share WdOidcSent, and Received and BrowserReceived share
        // WdOidcReceived. The IsAutomatic flag set below is what tells each pair apart.
        statisticToSend.EventId = statisticToMap.UserAction switch
        {
            ActionType.EnterAuth => EventIDType.WdOidcAuthEnter,
            ActionType.LeaveAuth => EventIDType.WdOidcAuthLeave,
            ActionType.Sent => EventIDType.WdOidcSent,
            ActionType.BrowserSent => EventIDType.WdOidcSent,
            ActionType.Received => EventIDType.WdOidcReceived,
            ActionType.BrowserReceived => EventIDType.WdOidcReceived,
            ActionType.BrowserClosedWhileAuth => EventIDType.WdOidcBrowserClosedWhileAuth,
            ActionType.AuthenticationFailed => EventIDType.WdOidcAuthenticationFailed,
            ActionType.AuthenticationTimeout => EventIDType.WdOidcAuthenticationTimeout,
            ActionType.AuthenticationRetried => EventIDType.WdOidcAuthenticationRetried,
            _ => EventIDType.None
        };

        // A null AccountId gives an empty AccountUuid. IsAutomatic is true only for Sent, Received
        // and BrowserClosedWhileAuth. For example, BrowserSent yields WdOidcSent with IsAutomatic
        // false.
        statisticToSend.AccountData = new AccountData()
        {
            AccountUuid = statisticToMap.AccountId?.ToString() ?? string.Empty,
            IsAutomatic = statisticToMap.UserAction is ActionType.Sent
                                                    or ActionType.Received
                                                    or ActionType.BrowserClosedWhileAuth,
        };
    }
}
