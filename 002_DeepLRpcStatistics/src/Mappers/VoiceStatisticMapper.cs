/*
 * Sets the outgoing WindowsStatistic's event ID from the voice statistic's user action; only
 * EventId is written, and other fields keep their values.
 */
using System;
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers
{
    internal sealed class VoiceStatisticMapper : IStatisticMapper<VoiceStatistic>
    {
        /// <summary>
        /// Actions without a case map to EventUnknown, so they are still sent and no exception is
        /// thrown.
        /// </summary>
        public void Apply(VoiceStatistic statisticToMap, WindowsStatistic statisticToSend)
            => statisticToSend.EventId = statisticToMap.UserAction switch
            {
                VoiceStatistic.Action.StartVoiceRecording => EventID.EventVoiceLaunchBtnPress,
                VoiceStatistic.Action.EndVoiceRecording => EventID.EventVoiceStopBtnPress,
                VoiceStatistic.Action.SwitchMicrophone => EventID.EventMicrophoneChange,
                _ => EventID.EventUnknown,
            };
    }
}
