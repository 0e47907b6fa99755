/*
 * Fills a WindowsStatistic for a view-opened event: it marks the event as screen-shown and sets
 * the page from the view kind through ViewOpenedKindMapper.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers
{
    internal class ViewOpenedStatisticMapper : IStatisticMapper<ViewOpenedStatistic>
    {
        public void Apply(ViewOpenedStatistic statisticToMap, WindowsStatistic statisticToSend)
        {
            statisticToSend.EventId = Pb.Analytics.Windows.EventID.EventShowsScreenId;
            statisticToSend.PageId = ViewOpenedKindMapper.Map(statisticToMap.ViewOpenedKind);
        }
    }
}
