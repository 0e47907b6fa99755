using System;
using DeepL.Models.Statistics;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// This statistic is set when the B2B Usage Wall is opened, in order to track the number of people
/// that were presented with this view and what their action was (opening FAQ, signing in, contacting support)
/// </summary>
public class B2BBlockUsageWallStatistic : ViewTrackingStatistic
{
    #region Values and Properties

    /// <summary>
    ///    What was the user action for this statistic? What does it belong to?
    /// </summary>
    public Action UserAction { get; }

    #endregion

    #region Constructor

    /// <summary>
    /// Always reported under the login wall view, whatever screen raised the wall.
    /// </summary>
    public B2BBlockUsageWallStatistic(Action userAction)
        : base(ViewOpenedKind.LoginWall)
    {
        UserAction = userAction;
    }

    #endregion
    
    #region Action Enumeration

    /// <summary>
    ///     This contains all the possible actions of the user when he is presented this window
    /// </summary>
    public enum Action
    {
        /// <summary>
        /// Each value names the account state in which usage was blocked.
        /// </summary>
        BlockUsageDisplayedForAnonymousAccount,
        BlockUsageDisplayedForFreeAccount,
        BlockUsageDisplayedForSubscriptionExpired,
        ClickedClose,
        ClickedLogIn,
        ClickedSignUp,
    }

    #endregion
}
