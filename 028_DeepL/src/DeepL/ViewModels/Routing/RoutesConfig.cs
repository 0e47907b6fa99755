/*
 * Snapshots each route string and the A/B certificate flag from ISettings into getter-only
 * properties at construction, so later reads of this object never go back to settings.
 */
using DeepL.Models.Routing ;
using DeepL.ViewModels.Settings ;


namespace DeepL.ViewModels.Routing
{
    sealed class RoutesConfig : IRoutesConfig
    {
        public string AccountService { get; }
        public string DocTrans { get; }
        public string Support { get; }
        public string Statistics { get; }

        public string ABExperimentation { get; }

        /// <summary>
        /// The only non-string value, copied unchanged from settings.
        /// </summary>
        public bool ABExperimentationExplicitCertificates { get; }
        public string TextTranslation { get; }

        public string TextTranslationPro { get; }

        public string Sso { get; }

        public string Glossary { get; }

        public string NativeFeedback { get; }

        /// <summary>
        /// Stores each value exactly as settings returns it, null included; a null settings throws
        /// NullReferenceException on the first read.
        /// </summary>
        public RoutesConfig(ISettings settings)
        {
            ABExperimentationExplicitCertificates = settings.ABExperimentationExplicitCertificates;

            AccountService = settings.AccountServiceRoute;

            DocTrans = settings.DocTransRoute;

            Support = settings.SupportRoute;

            Statistics = settings.StatisticsRoute;

            ABExperimentation = settings.ABExperimentationRoute;

            TextTranslation = settings.TextTranslationRoute;

            TextTranslationPro = settings.TextTranslationProRoute;

            Sso = settings.SsoRoute;

            Glossary = settings.GlossaryRoute;

            NativeFeedback = settings.NativeFeedbackRoute;
        }
    }

} // namespace DeepL.ViewModels.Routing
