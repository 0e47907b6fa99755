using System.Collections.Generic;
using System.Text;
using DeepL.Models.Account;

namespace DeepL.Models.Translator
{
    /// <summary>
    /// Handles the transformation of a <see cref="TranslationRequest"/> into writeable clipboard text.
    /// </summary>
    internal class TextTransformer : ITextTransformer
    {
        // Name of the resource entry providing the localized version of the footer.
        private static readonly string footerResourceName = "free_version_footer_text";

        /// <summary>
        /// Process names are stored lowercase and without extension, because lookups lowercase the
        /// source name before comparing.
        /// </summary>
        private static readonly string microsoftOutlookProcessName = "outlook";

        private static readonly string microsoftWordProcessName = "winword";

        /// <summary>
        /// Contains lowercase names only, since ShouldAddFreeVersionFooter lowercases the process
        /// name before the lookup.
        /// </summary>
        private static readonly HashSet<string> mailProgramProcessNames = new HashSet<string> { microsoftOutlookProcessName, "mailbird", "mailclient", "thunderbird" };

        // The minimal number of characters translated that activates the limited message.
        private static readonly int freeVersionCounterThreshold = 2000;

        // If the user is in a mail client, the number of translated characters needed to trigger the footer.
        private static readonly int freeVersionCounterMailThreshold = 150;

        private readonly ILocalizationManager localizationManager;

        private readonly ILoginFacade loginFacade;

        public TextTransformer(ILoginFacade loginFacade, ILocalizationManager localizationManager)
        {
            this.loginFacade = loginFacade;
            this.localizationManager = localizationManager;
        }

        /// <summary>
        /// Transforms translated text into a format which can be used as Paste target, i.e. adding additional NewLines for some applications or adding the Pro footer.
        /// </summary>
        /// <param name="translatedText">The <see cref="TranslatedText"/> to process.</param>
        /// <param name="translationRequest">The corresponding <see cref="ITranslationRequest"/>.</param>
        public string TransformPasteText(TranslatedText translatedText, ITranslationRequest translationRequest)
        {
            var stringBuilder = new StringBuilder(translatedText.Text);
            // A null request falls back to an empty process name, which matches no mail or office
            // program, so only the 2000-character rule can apply.
            var sourceProcessName = translationRequest?.ProcessInfo.ProcessName ?? string.Empty;
            var footerAdded = AddProFooter(stringBuilder, translatedText, sourceProcessName);

            // When the footer was added it already ends in a blank line, so the extra office
            // newlines are skipped to avoid doubling them.
            if (!footerAdded)
            {
                AddNewLinesForOfficePrograms(stringBuilder, sourceProcessName);
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Transforms translated text into a format which can be used as Copy target, i.e. adding the Pro footer.
        /// </summary>
        /// <param name="translatedText">The <see cref="TranslatedText"/> to process.</param>
        /// <param name="translationRequest">The corresponding <see cref="ITranslationRequest"/>.</param>
        public string TransformCopyText(TranslatedText translatedText, ITranslationRequest translationRequest)
        {
            var stringBuilder = new StringBuilder(translatedText.Text);
            var sourceProcessName = translationRequest?.ProcessInfo.ProcessName ?? string.Empty;
            // Copy never gets the office newlines; those only make up for what Outlook and Word
            // strip on paste.
            AddProFooter(stringBuilder, translatedText, sourceProcessName);

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Paste in certain office applications requires additional newlines.
        ///
        /// Outlook and Word strip the trailing newline, this is why we add two.
        /// </summary>
        private void AddNewLinesForOfficePrograms(StringBuilder stringBuilder, string sourceProcessName)
        {
            if (AreProcessNamesEqual(microsoftOutlookProcessName, sourceProcessName) ||
                AreProcessNamesEqual(microsoftWordProcessName, sourceProcessName))
            {
                // Two line breaks, so one survives after Outlook or Word drops the trailing one.
                stringBuilder.AppendLine().AppendLine();
            }
        }

        /// <summary>
        /// Add advertisement for the pro version.
        /// </summary>
        private bool AddProFooter(StringBuilder stringBuilder, TranslatedText translatedText, string sourceProcessName)
        {
            if (ShouldAddFreeVersionFooter(translatedText.Text, sourceProcessName))
            {
                // The footer language follows the translation's target language, not the UI
                // language.
                var localizedString = localizationManager.GetLocalizedString(footerResourceName, translatedText.TargetLanguage);

                // An empty or whitespace-only result means no localized footer exists; nothing is
                // appended and false is returned, so paste still gets office newlines.
                if (!string.IsNullOrWhiteSpace(localizedString))
                {
                    stringBuilder
                        .AppendLine()
                        .AppendLine($"*** {localizedString} ***")
                        .AppendLine();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Comparison ignores case with the invariant culture, so "WINWORD" matches "winword".
        /// </summary>
        private bool AreProcessNamesEqual(string processNameToCompareTo, string sourceProcessName)
        {
            return sourceProcessName.Equals(processNameToCompareTo, System.StringComparison.InvariantCultureIgnoreCase);
        }

        private bool ShouldAddFreeVersionFooter(string text, string sourceProcessName)
        {
            // Only logged-out users qualify; e.g. 2001 characters anywhere, or 151 characters in
            // Thunderbird. Exactly 2000 or 150 does not trigger, since the tests are strictly
            // greater.
            return
                !loginFacade.CurrentUser.IsLoggedIn &&
                (text.Length > freeVersionCounterThreshold ||
                mailProgramProcessNames.Contains(sourceProcessName.ToLower()) && text.Length > freeVersionCounterMailThreshold);
        }
    }
}
