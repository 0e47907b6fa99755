using DeepL.Models.Routing;
using DeepL.Utilities.DI;
using DeepL.Utilities.Url;

namespace DeepL.ViewModels.Routing;

/// <summary>
/// Builds the addresses once from the routes and the main address: services from their routes
/// (a relative route is joined to the main address), web pages as paths under the main address.
/// </summary>
internal sealed class RouteConfiguration : IRouteConfiguration, IBaseRouteConfiguration, IContainerInstance
{
    public RouteConfiguration(IRoutesConfig routes, IUrlRootsConfig urlRoots)
    {
        var root = urlRoots.Address;
        IUrl At(string routeOrPath) => new Url(new Uri(root, routeOrPath).AbsoluteUri, false);

        BaseUrl = At("");
        TranslatorUrl = At("translator");
        TextTranslationUrl = At(routes.TextTranslation);
        TextTranslationProUrl = At(routes.TextTranslationPro);
        // Writing goes to the same JSON-RPC services as translating.
        WriteUrl = At(routes.TextTranslation);
        WriteProUrl = At(routes.TextTranslationPro);
        // One document translation service serves free and pro users.
        DocumentTranslationUrl = At(routes.DocTrans);
        DocumentTranslationProUrl = At(routes.DocTrans);
        GlossaryUrl = At(routes.Glossary);
        StatisticsUrl = At(routes.Statistics);
        SupportPageUrl = At(routes.Support);
        AccountPageUrl = At("account");
        PasswordForgottenPageUrl = At("account/password");
        PrivacyPageUrl = At("privacy");
        RestrictedTerritoriesUrl = At("restricted-territories");
        TranslatorSettingsPageUrl = At("account/settings");
        SignUpPageUrl = At("signup");
        ProPageUrl = At("pro");
        WriteProPageUrl = At("write/pro");
        VoiceAppPageUrl = At("voice/app");
        VoiceMeetingsPageUrl = At("voice/meetings");
    }

    public IUrl BaseUrl { get; }
    public IUrl TranslatorUrl { get; }
    public IUrl TextTranslationUrl { get; }
    public IUrl TextTranslationProUrl { get; }
    public IUrl WriteUrl { get; }
    public IUrl WriteProUrl { get; }
    public IUrl DocumentTranslationUrl { get; }
    public IUrl DocumentTranslationProUrl { get; }
    public IUrl GlossaryUrl { get; }
    public IUrl StatisticsUrl { get; }
    public IUrl SupportPageUrl { get; }
    public IUrl AccountPageUrl { get; }
    public IUrl PasswordForgottenPageUrl { get; }
    public IUrl PrivacyPageUrl { get; }
    public IUrl RestrictedTerritoriesUrl { get; }
    public IUrl TranslatorSettingsPageUrl { get; }
    public IUrl SignUpPageUrl { get; }
    public IUrl ProPageUrl { get; }
    public IUrl WriteProPageUrl { get; }
    public IUrl VoiceAppPageUrl { get; }
    public IUrl VoiceMeetingsPageUrl { get; }
}
