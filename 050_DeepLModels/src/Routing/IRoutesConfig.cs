namespace DeepL.Models.Routing;

/// <summary>
/// The routes of the program's services as the settings give them.
/// </summary>
public interface IRoutesConfig
{
    string AccountService { get; }
    string DocTrans { get; }
    string Support { get; }
    string Statistics { get; }
    string ABExperimentation { get; }
    bool ABExperimentationExplicitCertificates { get; }
    string TextTranslation { get; }
    string TextTranslationPro { get; }
    string Sso { get; }
    string Glossary { get; }
    string NativeFeedback { get; }
}
