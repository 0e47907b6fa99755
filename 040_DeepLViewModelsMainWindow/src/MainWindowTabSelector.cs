/*
 * Decides which main window tab a user may be shown, based on the products in the current user
 * features and on voice tab eligibility. FirstTab gives the preferred starting tab by a fixed
 * priority. UpdateSelectedTab keeps the current tab if the user can still open it and otherwise
 * falls back to FirstTab. Features are read fresh on each call, so results follow the latest user
 * state.
 */
using DeepL.Utilities.DI;
using DeepL.Models.Oidc.Api;

namespace DeepL.ViewModels.MainWindow
{
    sealed class MainWindowTabSelector : IMainWindowTabSelector, IContainerInstance
    {
        private readonly ICurrentUserFeatures currentUserFeatures;
        private readonly IVoiceTabEligibility voiceTabEligibility;

        /// <summary>
        /// Recomputed on every read from the current user features; nothing is cached.
        /// </summary>
        public MainWindowTab FirstTab
        {
            get => DetermineFirstTab();
        }

        public MainWindowTabSelector(ICurrentUserFeatures currentUserFeatures, IVoiceTabEligibility voiceTabEligibility)
        {
            this.currentUserFeatures = currentUserFeatures;
            this.voiceTabEligibility = voiceTabEligibility;
        }

        /// <summary>
        /// Priority is text translation, then Write, then document translation. History, image
        /// translation and Voice are never chosen as the first tab.
        /// </summary>
        private MainWindowTab DetermineFirstTab()
        {
            var userFeatures = currentUserFeatures.UserFeatures;

            if (userFeatures.CanAccessProduct(UserProduct.TextTranslation))
            {
                return MainWindowTab.Translator;
            }

            if (userFeatures.CanAccessProduct(UserProduct.Write))
            {
                return MainWindowTab.Write;
            }

            if (userFeatures.CanAccessProduct(UserProduct.DocumentTranslation))
            {
                return MainWindowTab.DocTrans;
            }

            // The user has none of the three products, so no tab content is shown.
            return MainWindowTab.None;
        }

        /// <summary>
        /// History and ImageTranslator are kept only while text translation is accessible. For
        /// example, a user on Write who loses Write but has only document translation ends up on
        /// DocTrans through FirstTab. None and any unlisted tab always resolve to FirstTab.
        /// </summary>
        public MainWindowTab UpdateSelectedTab(MainWindowTab currentTab) => currentTab switch
        {
            MainWindowTab.History => DetermineSelectedTabByUserProduct(UserProduct.TextTranslation, MainWindowTab.History),
            MainWindowTab.ImageTranslator => DetermineSelectedTabByUserProduct(UserProduct.TextTranslation, MainWindowTab.ImageTranslator),
            MainWindowTab.Translator => DetermineSelectedTabByUserProduct(UserProduct.TextTranslation, MainWindowTab.Translator),
            MainWindowTab.Write => DetermineSelectedTabByUserProduct(UserProduct.Write, MainWindowTab.Write),
            MainWindowTab.DocTrans => DetermineSelectedTabByUserProduct(UserProduct.DocumentTranslation, MainWindowTab.DocTrans),
            MainWindowTab.Voice => KeepIfAvailable(voiceTabEligibility.IsVoiceTabAvailableFor(currentUserFeatures.UserFeatures), MainWindowTab.Voice),
            _ => FirstTab
        };

        private MainWindowTab DetermineSelectedTabByUserProduct(UserProduct userProduct, MainWindowTab preferredTab)
        {
            return KeepIfAvailable(currentUserFeatures.UserFeatures.CanAccessProduct(userProduct), preferredTab);
        }

        /// <summary>
        /// The fallback reads FirstTab, so it re-evaluates the user features at that moment.
        /// </summary>
        private MainWindowTab KeepIfAvailable(bool isAvailable, MainWindowTab preferredTab)
        {
            return isAvailable ? preferredTab : FirstTab;
        }
    }
}
