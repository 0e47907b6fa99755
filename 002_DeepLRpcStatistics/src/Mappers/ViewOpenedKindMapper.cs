/*
 * Translates the domain's view-opened kind into the protobuf PageID that is reported to Windows
 * Analytics. Map is a stateless switch, used by the view-opened statistic mapper to fill the page
 * field. Each listed kind maps to its own distinct PageID, and any kind not listed falls back to
 * PageDefault.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers
{
    internal static class ViewOpenedKindMapper
    {
        /// <summary>
        /// The result depends only on kind. For example, ViewOpenedKind.Write gives
        /// PageID.PageWrite, while an unlisted or out-of-range cast value gives PageID.PageDefault.
        /// </summary>
        public static PageID Map(ViewOpenedKind kind)
        {
            // DocumentTranslator reports the document translation upsell page ID.
            // GlossaryEditDialog and EditGlossaryDialog keep separate PageIDs, as do the two
            // glossary deletion kinds, so merging cases changes what is reported. An enum member
            // with no case here is sent as PageDefault and does not throw.
            return kind switch
            {
                ViewOpenedKind.Translator => PageID.PageTranslator,
                ViewOpenedKind.DocumentTranslator => PageID.PageDocumentTranslationUpsell,
                ViewOpenedKind.ImageTranslator => PageID.PageImageTranslation,
                ViewOpenedKind.Write => PageID.PageWrite,
                ViewOpenedKind.TranslatedDocumentExportDialog => PageID.PageTranslatedDocumentExportDialog,
                ViewOpenedKind.OriginalDocumentPreview => PageID.PageOriginalDocumentPreview,
                ViewOpenedKind.TranslatedDocumentPreview => PageID.PageTranslatedDocumentPreview,
                ViewOpenedKind.SourceDocumentSelection => PageID.PageSourceDocumentSelection,
                ViewOpenedKind.TargetDocumentSelection => PageID.PageTargetDocumentSelection,
                ViewOpenedKind.GlossaryEditingPage => PageID.PageGlossaryEditingPage,
                ViewOpenedKind.GlossaryEditDialog => PageID.PageGlossaryEditDialog,
                ViewOpenedKind.GlossaryDeletionDialog => PageID.PageGlossaryDeletionDialog,
                ViewOpenedKind.GlossaryCreationPage => PageID.PageGlossaryCreationPage,
                ViewOpenedKind.AccountSelectionMenu => PageID.PageAccountSelectionMenu,
                ViewOpenedKind.LanguageSettingsPage => PageID.PageLanguageSettingsPage,
                ViewOpenedKind.PaymentMethodManagementPage => PageID.PagePaymentMethodManagementPage,
                ViewOpenedKind.EncounterMenu => PageID.PageEncounterMenu,
                ViewOpenedKind.OnboardingJourneyPage => PageID.PageOnboardingJourneyPage,
                ViewOpenedKind.OnboardingGetProPage => PageID.PageOnboardingGetProPage,
                ViewOpenedKind.OnboardingWelcomePopup => PageID.PageOnboardingWelcomePopup,
                ViewOpenedKind.EditGlossaryDialog => PageID.PageEditGlossaryDialog,
                ViewOpenedKind.DeleteGlossaryDialog => PageID.PageDeleteGlossaryDialog,
                ViewOpenedKind.MultilingualGlossaryEditingPage => PageID.PageMultilingualGlossaryEditingPage,
                ViewOpenedKind.OnboardingUpDowngradeProPage => PageID.PageOnboardingUpDowngradeProPage,
                ViewOpenedKind.OnboardingProFeatureComplete => PageID.PageOnboardingProFeatureComplete,
                ViewOpenedKind.PostponedCancellationDialog => PageID.PagePostponedCancellationDialog,
                ViewOpenedKind.OnboardingSeatsUpdated => PageID.PageOnboardingSeatsUpdated,
                ViewOpenedKind.OnboardingOtherProductGetProPage => PageID.PageOnboardingOtherProductGetProPage,

                _ => PageID.PageDefault,
            };
        }
    }
}
