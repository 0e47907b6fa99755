using DeepL.Utilities.Url;

namespace DeepL.Models.Routing;

/// <summary>
/// The addresses of the services and web pages the program uses, built from the routes.
/// </summary>
public interface IRouteConfiguration
{
    IUrl TranslatorUrl { get; }
    IUrl TextTranslationUrl { get; }
    IUrl TextTranslationProUrl { get; }
    IUrl WriteUrl { get; }
    IUrl WriteProUrl { get; }
    IUrl DocumentTranslationUrl { get; }
    IUrl DocumentTranslationProUrl { get; }
    IUrl GlossaryUrl { get; }
    IUrl StatisticsUrl { get; }
    IUrl SupportPageUrl { get; }
    IUrl AccountPageUrl { get; }
    IUrl PasswordForgottenPageUrl { get; }
    IUrl PrivacyPageUrl { get; }
    IUrl RestrictedTerritoriesUrl { get; }
    IUrl TranslatorSettingsPageUrl { get; }
    IUrl SignUpPageUrl { get; }
    IUrl ProPageUrl { get; }
    IUrl WriteProPageUrl { get; }
    IUrl VoiceAppPageUrl { get; }
    IUrl VoiceMeetingsPageUrl { get; }
}
