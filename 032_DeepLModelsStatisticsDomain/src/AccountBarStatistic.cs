using System;
using DeepL.Models.Statistics;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// Records which account bar action the user took, tagged with the view it happened in.
/// </summary>
public class AccountBarStatistic : ViewTrackingStatistic
{
    #region Values and Properties

    /// <summary>
    /// The chosen action to open site (if the site will be opened as a result).
    /// </summary>
    public Action UserAction { get; }

    #endregion

    public AccountBarStatistic(Action userAction, ViewOpenedKind viewOpenedKind)
        : base(viewOpenedKind)
    {
        UserAction = userAction;
    }

    /// <summary>
    /// Only these three account bar actions are tracked.
    /// </summary>
    public enum Action { SignUp, Upgrade, UpgradePlan,
    OpenedMonthlyCharactersSettings,
    OpenedChangePlanPage,
    OpenedAccountSettings,
}
}
