/*
 * Turns a speech statistic into a WindowsStatistic: the clicked text-to-speech control picks the
 * event ID, and the speech language is recorded in TextToSpeechInstallData.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class SpeechStatisticMapper : IStatisticMapper<SpeechStatistic>
{
    public void Apply(SpeechStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        // Ten actions map one to one onto event IDs, the fast-forward action onto the ID spelled
        // SpeechFasteForwardButton; anything else yields EventID.None.
        statisticToSend.EventId = statisticToMap.Action switch
        {
            SpeechStatistic.SpeechAction.ClickTextToSpeech => EventID.TextToSpeechStart,
            SpeechStatistic.SpeechAction.ClickSpeechPlayButton => EventID.SpeechPlayButton,
            SpeechStatistic.SpeechAction.ClickSpeechPauseButton => EventID.SpeechPauseButton,
            SpeechStatistic.SpeechAction.ClickSpeechResumeButton => EventID.SpeechResumeButton,
            SpeechStatistic.SpeechAction.ClickSpeechRewindButton => EventID.SpeechRewindButton,
            SpeechStatistic.SpeechAction.ClickSpeechFastForwardButton => EventID.SpeechFasteForwardButton,
            SpeechStatistic.SpeechAction.ClickSpeechStopButton => EventID.SpeechStopButton,
            SpeechStatistic.SpeechAction.ClickSpeechSpeedUpButton => EventID.SpeechSpeedUpButton,
            SpeechStatistic.SpeechAction.ClickSpeechSpeedDownButton => EventID.SpeechSpeedDownButton,
            SpeechStatistic.SpeechAction.ClickSpeechResetSpeedButton => EventID.SpeechResetSpeedButton,
            _ => EventID.None
        };
        // The language's Name is attached for every action, including one that mapped to
        // EventID.None.
        statisticToSend.TextToSpeechInstallData = new TextToSpeechInstallData
        {
            Language = statisticToMap.Language.Name,
        };
    }
}
