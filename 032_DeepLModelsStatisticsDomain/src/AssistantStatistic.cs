/*
 * Describes one assistant event. The constructor fixes the view kind to the assistant and takes
 * the action. The source process, deactivation trigger, text length and chosen write style are
 * optional and are set through object initializers.
 */
using System;
using DeepL.Models.Write;
namespace DeepL.Models.Statistics.Domain;

public class AssistantStatistic : ViewOpenedStatistic
{
    #region Values and Properties

    /// <summary>
    /// What was the user action for this statistic? What does it belong to?
    /// </summary>
    public Action UserAction { get; }

    /// <summary>
    /// Left unset, the process name stays empty, the text length zero, the trigger Unspecified, and
    /// the style and its position null.
    /// </summary>
    public string SourceProcessName { get; init; } = string.Empty;
    public DeactivationTrigger AssistantDeactivationTrigger { get; init; }
    public int SourceTextLength { get; init; } = 0;
    public WriteStyle? SelectedWriteStyle { get; init; }
    public int? WriteStylePosition { get; init; }

    #endregion

    public AssistantStatistic(Action userAction) : base(ViewOpenedKind.Assistant)
    {
        UserAction = userAction;
    }

    public enum Action
    {
        AppBlocked,
        AssistantActivated,
        AssistantDeactivated,
        TranslationStarted,
        RewriteFreetext,
        RewriteWindowClosed,
        SelectWriteStyle,
        SettingsOpened,
    }

    public enum DeactivationTrigger
    {
        Unspecified,
        AssistantContextMenu,
        FromSettings,
        Asynchronous,
        Synchronous,
    }
}
