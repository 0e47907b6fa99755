/*
 * Translates a domain view-opened kind into the analytics page identifier set on the outgoing
 * Windows statistic, with one arm per kind and a main-window default.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers
{
    internal static class ViewOpenedKindMapper
    {
        /// <summary>
        /// A stateless lookup that never throws, because the discard arm catches every value
        /// without its own case, including integers cast to the enum that match no named member.
        /// </summary>
        public static PageID Map(ViewOpenedKind kind)
        {
            // Most arms pair equal names, but not all: OptionsPrivacy becomes
            // OptionsSendTranslationHistory, and the three Lightning kinds gain a Mode segment, so
            // LightningTooltip yields LightningModeTooltip. A kind added later without an arm is
            // reported as MainWindow.
            return kind switch
            {
                ViewOpenedKind.MainWindow => PageID.MainWindow,
                ViewOpenedKind.Options => PageID.Options,
                ViewOpenedKind.ServiceTermsOfUse => PageID.ServiceTermsOfUse,
                ViewOpenedKind.Environment => PageID.Environment,
                ViewOpenedKind.OptionsPrivacy => PageID.OptionsSendTranslationHistory,
                ViewOpenedKind.Statistics => PageID.Statistics,
                ViewOpenedKind.Account => PageID.Account,
                ViewOpenedKind.Usage => PageID.Usage,
                ViewOpenedKind.Preferences => PageID.Preferences,
                ViewOpenedKind.Help => PageID.Help,
                ViewOpenedKind.LightningPromo => PageID.LightningModePromo,
                ViewOpenedKind.LightningTooltip => PageID.LightningModeTooltip,
                ViewOpenedKind.Lightning => PageID.LightningMode,
                ViewOpenedKind.PromoGlossary => PageID.PromoGlossary,
                ViewOpenedKind.TranslationHistory => PageID.TranslationHistory,
                ViewOpenedKind.Glossary => PageID.Glossary,
                ViewOpenedKind.ReturningUserTooltip => PageID.ReturningUserTooltip,
                ViewOpenedKind.WriteWindow => PageID.WriteWindow,
                ViewOpenedKind.ComparePromo => PageID.ComparePromo,
                ViewOpenedKind.Transcription => PageID.Transcription,
                ViewOpenedKind.ToneSelection => PageID.ToneSelection,
                ViewOpenedKind.CompareView => PageID.CompareView,
                ViewOpenedKind.WriteWindowPromoOverlay => PageID.WriteWindowPromoOverlay,
                _ => PageID.MainWindow,
            };
        }
    }
}
