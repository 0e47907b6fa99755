/*
 * Bundles the quota, formality, promotion banner, pro-user banner and text view models that the
 * document translate control reads, all as get-only properties.
 */
namespace DeepL.Views.DocumentTranslation;

using ViewModels.DocumentTranslation.Formality;
using ViewModels.DocumentTranslation.Quota;
using ViewModels.DocumentTranslation.Banners;
using MrMeeseeks.ResXToViewModelGenerator;

public interface IDocumentTranslateControlContext
{
    IDocumentTranslateQuotaViewModel QuotaViewModel { get; }

    IFormalitiesViewModel FormalitiesViewModel { get; }

    IDocumentTranslatePromotionBannerViewModel PromotionViewModel { get; }

    IDocumentTranslateProUserBannerViewModel ProUserBannerViewModel { get; }

    ICurrentTextsViewModel CurrentTextsViewModel { get; }
}
