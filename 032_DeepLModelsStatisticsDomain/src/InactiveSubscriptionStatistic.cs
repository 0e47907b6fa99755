using System;
using DeepL.Models.Statistics;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
///     This statistic contains all info interesting about the inactive license's pages
/// </summary>
public class InactiveSubscriptionStatistic : ViewOpenedStatistic
{
    #region Values and Properties

    /// <summary>
    /// The chosen action to open site (if the site will be opened as a result).
    /// </summary>
    public Action UserAction { get; }
    #endregion

    #region Constructor

    /// <summary>
    /// Reported under the inactive subscription warning view for both the dialog and its button.
    /// </summary>
    public InactiveSubscriptionStatistic(Action action) : base(ViewOpenedKind.InactiveSubscriptionWarning)
    {
        UserAction = action;
    }
    #endregion
    #region Action Enumeration

    public enum Action
    {
        DialogOpened,
        OpenAccountPageButtonClicked,
        Displayed,
        GetTrialByPasswordClicked,
    }
    #endregion
}
