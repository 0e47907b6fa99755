using System;
using DeepL.Models.Statistics;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// Represents a statistic that is issued when an OIDC event occurs. This can be a login or logout.
/// </summary>
public sealed class OidcStatistic : Statistic
{
    public Action UserAction { get; }
    /// <summary>
    /// Null unless an account is known for this event.
    /// </summary>
    public Guid? AccountId { get; init; } = null;

    public OidcStatistic(Action userAction)
    {
        UserAction = userAction;
    }

    /// <summary>
    /// User actions are kept apart from automatic login and logout in the tracked data.
    /// </summary>
    public enum Action
    {
        UserLogin,
        AutomaticLogin,
        UserLogout,
        AutomaticLogout,
        StatisticSessionIdChanged,
        InvoluntaryLogoutBannerShown,
        OidcLoginSuccess,
        UserLoginRequestFromWindowsNotification,
        EnterAuth,
        LeaveAuth,
        Sent,
        BrowserSent,
        Received,
        BrowserReceived,
        BrowserClosedWhileAuth,
        AuthenticationFailed,
        AuthenticationTimeout,
        AuthenticationRetried,
    }
}
