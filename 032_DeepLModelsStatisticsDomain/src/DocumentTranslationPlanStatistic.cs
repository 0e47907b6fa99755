using System;
using DeepL.Models.Statistics;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// Records what the user did with the document translation plan prompts.
/// </summary>
public class DocumentTranslationPlanStatistic : ViewTrackingStatistic
{
    #region Values and Properties

    /// <summary>
    /// Determines action that the user did regarding the Document Translation plan
    /// </summary>
    public Action UserAction { get; }

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public DocumentTranslationPlanStatistic(Action userAction) : base(ViewOpenedKind.DocumentTranslator)
    {
        // The view kind is fixed to the document translator for every action.
        UserAction = userAction;
    }

    #endregion
    #region Action Enumeration

    /// <summary>
    /// All the possible user actions that result in this statistic being created
    /// </summary>
    public enum Action
    {
        TooltipOpened,
        ButtonInLandingPageClicked,
        ButtonInDocumentTooLargeViewClicked,
        Extend,
        Cancel,
        Restart,
    }

    #endregion
}
