/*
 * Sends a UiLanguageChanged event whose UiLanguageChangeData holds the previous and new UI
 * languages, each given by its Name property.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal sealed class UiLanguageChangedStatisticMapper : IStatisticMapper<UiLanguageChangedStatistic>
{
    public void Apply(UiLanguageChangedStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = EventID.UiLanguageChanged;
        statisticToSend.UiLanguageChangeData = new UiLanguageChangeData
        {
            FromUiLanguage = statisticToMap.FromLanguage.Name,
            ToUiLanguage = statisticToMap.ToLanguage.Name,
        };
    }
}
