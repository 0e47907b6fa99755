namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// Contains the statistic of the user's actions on the voice page and in voice recording.
/// </summary>
public sealed class VoiceStatistic : Statistic
{
    public Action UserAction { get; }

    public VoiceStatistic(Action userAction)
    {
        UserAction = userAction;
    }

    public enum Action
    {
        TabShown,
        OpenedDownloadPage,
        OpenedMeetingsTab,
        StartVoiceRecording,
        EndVoiceRecording,
        SwitchMicrophone,
    }
}
