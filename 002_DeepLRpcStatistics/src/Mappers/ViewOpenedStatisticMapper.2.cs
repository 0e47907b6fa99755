/*
 * Stamps a view-opened event onto an outgoing Windows statistic, setting only its event ID to
 * desktop view and its page ID from the view kind.
 */
using DeepL.Models.Statistics;
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers
{
    internal class ViewOpenedStatisticMapper : IStatisticMapper<ViewOpenedStatistic>
    {
        public void Apply(ViewOpenedStatistic statisticToMap, WindowsStatistic statisticToSend)
        {
            statisticToSend.EventId = EventID.DesktopView;
            statisticToSend.PageId = ViewOpenedKindMapper.Map(statisticToMap.ViewOpenedKind);
        }
    }
}
