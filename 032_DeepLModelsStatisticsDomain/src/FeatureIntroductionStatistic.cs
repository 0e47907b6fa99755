using System;
using DeepL.Models.Statistics;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// Represents an action related to a feature introduction (similar to the onboarding).
/// </summary>
public class FeatureIntroductionStatistic : ViewTrackingStatistic
{
    #region Values and Properties

    /// <summary>
    /// Which action will get tracked
    /// </summary>
    public Action FeatureIntroductionAction { get; }


    /// <summary>
    /// In which page did the statistic occur
    /// </summary>
    public Page FeatureIntroductionPage { get; init; } = Page.Unspecified;

    /// <summary>
    /// How did the user close the feature introduction
    /// </summary>
    public ClosingTrigger FeatureIntroductionClosingTrigger { get; init; } = ClosingTrigger.Unspecified;

    #endregion

    #region Constructor

    /// <summary>
    /// Always reported under the FeatureIntroduction view; the page and closing trigger are set by
    /// initializer.
    /// </summary>
    public FeatureIntroductionStatistic(Action action) : base(ViewOpenedKind.FeatureIntroduction)
    {
        FeatureIntroductionAction = action;
    }

    #endregion
    #region Action Enumeration

    /// <summary>
    /// All actions that get tracked for a feature introduction
    /// </summary>
    public enum Action
    {
        /// <summary>
        /// Unspecified is the default value for this action.
        /// </summary>
        Unspecified,
        FlowStarted,
        PageShown,
        FlowFinished,
        Closed,
        Opened,
        GotItButtonClicked,
    }

    /// <summary>
    /// Only meaningful when the flow finishes; otherwise it remains Unspecified.
    /// </summary>
    public enum ClosingTrigger
    {
        Unspecified,
        XButton,
        AcceptButton,
        SettingsButton,
        CloseButton,
        GotItButton,
        OutsideClick,
    }

    /// <summary>
    /// Assistant is the only introduction page so far.
    /// </summary>
    public enum Page
    {
        Unspecified,
        Assistant,
        Page1,
    }
    #endregion
}
