using System.Globalization;

namespace DeepL.Rpc.Tooling
{
    internal interface ITextTranslationLanguageMapper
    {
        /// <summary>
        /// The backend's language code (e.g. "EN") and, for a regional variant, its name (e.g.
        /// "en-GB"), else null.
        /// </summary>
        (string LanguageCode, string? RegionalVariant) GetMapping(CultureInfo language);
    }
}
