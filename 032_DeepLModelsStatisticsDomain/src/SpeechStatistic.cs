/*
 * Immutable record of a speech action, covering setup dialogs, installation and playback controls,
 * paired with a language.
 */
using System.Globalization;

namespace DeepL.Models.Statistics.Domain;

public class SpeechStatistic : Statistic
{
    /// <summary>
    /// NotAvailableDialogShown is 0, the default; InstallCancelClicked and InstallationCancelled
    /// are separate values.
    /// </summary>
    public enum SpeechAction
    {
        NotAvailableDialogShown,
        RestartAsAdminDialogShown,
        RestartClicked,
        RestartCancelClicked,
        InstallDialogShown,
        InstallClicked,
        InstallCancelClicked,
        InstallationCancelled,
        InstallationSuccessful,
        InstallationError,
        ClickTextToSpeech,
        ClickSpeechPlayButton,
        ClickSpeechPauseButton,
        ClickSpeechResumeButton,
        ClickSpeechRewindButton,
        ClickSpeechFastForwardButton,
        ClickSpeechStopButton,
        ClickSpeechSpeedUpButton,
        ClickSpeechSpeedDownButton,
        ClickSpeechResetSpeedButton,
    }

    /// <summary>
    /// The parameters come in this order: language first, then action.
    /// </summary>
    public SpeechStatistic(CultureInfo language, SpeechAction action)
    {
        this.Language = language;
        this.Action = action;
    }

    public CultureInfo Language { get; }
    public SpeechAction Action { get; }
}
