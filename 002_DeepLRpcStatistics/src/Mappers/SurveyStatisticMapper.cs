/*
 * Sets the survey event ID from the survey statistic's type. Report, Open and Report15SecondsPopup
 * each have their own ID, and any other type gives EventID.None.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class SurveyStatisticMapper : IStatisticMapper<SurveyStatistic>
{
    public void Apply(SurveyStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = statisticToMap.Type switch
        {
            SurveyStatistic.SurveyStatisticType.Report => EventID.SurveyReport,
            SurveyStatistic.SurveyStatisticType.Open => EventID.SurveyOpen,
            SurveyStatistic.SurveyStatisticType.Report15SecondsPopup => EventID.SurveyReport15SecondsPopup,
            _ => EventID.None
        };
    }
}
