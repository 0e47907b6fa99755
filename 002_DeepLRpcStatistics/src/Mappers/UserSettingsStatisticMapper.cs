/*
 * Sets only the event ID from a settings action. The actions cover opening and closing settings,
 * opening the General and Advanced pages (also from offline), and turning launch on startup on or
 * off.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class UserSettingsStatisticMapper : IStatisticMapper<UserSettingsStatistic>
{
    public void Apply(UserSettingsStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        // Each of the eight listed actions has an event ID of the same name. A new action must be
        // added here, or it is sent as EventID.None.
        statisticToSend.EventId = statisticToMap.UserAction switch
        {
            UserSettingsStatistic.Action.OpenSettings => EventID.OpenSettings,
            UserSettingsStatistic.Action.CloseSettings => EventID.CloseSettings,
            UserSettingsStatistic.Action.OpenSettingsGeneral => EventID.OpenSettingsGeneral,
            UserSettingsStatistic.Action.OpenSettingsAdvanced => EventID.OpenSettingsAdvanced,
            UserSettingsStatistic.Action.OpenSettingsGeneralFromOffline => EventID.OpenSettingsGeneralFromOffline,
            UserSettingsStatistic.Action.OpenSettingsAdvancedFromOffline => EventID.OpenSettingsAdvancedFromOffline,
            UserSettingsStatistic.Action.LaunchOnStartupOn => EventID.LaunchOnStartupOn,
            UserSettingsStatistic.Action.LaunchOnStartupOff => EventID.LaunchOnStartupOff,
            _ => EventID.None,
        };
    }
}
