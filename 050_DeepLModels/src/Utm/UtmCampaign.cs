namespace DeepL.Models.Utm;

/// <summary>
/// The campaign a link out of the app is tagged with.
/// </summary>
public enum UtmCampaign
{
    DocTrans,
    DocumentTranslationQuotaReached,
    GlossaryDocTrans,
    HiddenMenu,
    ProSiteDocumentLength,
    ProSiteFileSize,
    ProUpgradePromotionBannerDocumentTranslation,
    QuickTranslate,
    QuickTranslatePremium,
    TranslateDocumentLimited,
    UpgradeFileSizeExceptPdf,
    UpgradeFileSizeGeneric,
    UpgradeFileSizePdfLearnMore,
    UpgradeFormalities,
    UpgradeInDocumentTranslation
}
