/*
 * Records a tab promotion banner interaction. The user action picks the event ID, and the banner's
 * tab becomes a fixed snake_case name in TabPromotionBannerData.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class TabPromotionBannerStatisticMapper : IStatisticMapper<TabPromotionBannerStatistic>
{
    public void Apply(TabPromotionBannerStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = statisticToMap.UserAction switch
        {
            TabPromotionBannerStatistic.Action.Dismissed => EventID.TabPromotionBannerDismissed,
            TabPromotionBannerStatistic.Action.Clicked => EventID.TabPromotionBannerClicked,
            _ => EventID.None,
        };

        // An unrecognized tab is sent as an empty TabName instead of failing, just as an
        // unrecognized action becomes EventID.None. For example, BannerTab.Write gives "write".
        statisticToSend.TabPromotionBannerData = new TabPromotionBannerData()
        {
            TabName = statisticToMap.Tab switch
            {
                TabPromotionBannerStatistic.BannerTab.TextTranslation => "text_translation",
                TabPromotionBannerStatistic.BannerTab.Write => "write",
                TabPromotionBannerStatistic.BannerTab.DocumentTranslation => "document_translation",
                TabPromotionBannerStatistic.BannerTab.ImageTranslation => "image_translation",
                _ => string.Empty,
            },
        };
    }
}
