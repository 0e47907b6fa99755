/*
 * Records a promotion banner action on a tab and derives the base view kind from the tab through
 * Map.
 */
namespace DeepL.Models.Statistics.Domain;

public class TabPromotionBannerStatistic : ViewTrackingStatistic
{
    public enum Action
    {
        BannerDisplayed,
        BannerDismissed,
        Dismissed,
        Clicked,
        Close,
        Display,
    }

    public enum BannerTab
    {
        TextTranslator,
        Write,
        DocumentTranslation,
        ImageTranslation,
        TextTranslation,
    }

    public TabPromotionBannerStatistic(BannerTab bannerTab, Action userAction)
        : base(Map(bannerTab))
    {
        this.Tab = bannerTab;
        this.UserAction = userAction;
    }

    /// <summary>
    /// Map is static because it runs inside the base constructor call, before the instance exists.
    /// A tab without an arm falls to Unspecified: TextTranslation (4) maps there, while
    /// TextTranslator maps to Translator.
    /// </summary>
    private static ViewOpenedKind Map(BannerTab tab)
    {
        return tab switch
        {
            BannerTab.TextTranslator => ViewOpenedKind.Translator,
            BannerTab.Write => ViewOpenedKind.Write,
            BannerTab.DocumentTranslation => ViewOpenedKind.DocumentTranslator,
            BannerTab.ImageTranslation => ViewOpenedKind.ImageTranslator,
            _ => ViewOpenedKind.Unspecified
        };
    }

    public BannerTab Tab { get; }
    public Action UserAction { get; }
}
