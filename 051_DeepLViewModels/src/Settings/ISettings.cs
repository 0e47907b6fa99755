namespace DeepL.ViewModels.Settings;

/// <summary>
/// The program's settings file: server addresses and the routes of its services.
/// </summary>
public interface ISettings
{
    string Version { get; }

    /// <summary>
    /// Main server address; routes that are not absolute are joined to it.
    /// </summary>
    string Address { get; }

    string AlternateAddress { get; }

    /// <summary>
    /// "live", "test" or "dev".
    /// </summary>
    string Server { get; }

    string AccountServiceRoute { get; }

    string DocTransRoute { get; }

    string SupportRoute { get; }

    string StatisticsRoute { get; }

    string ABExperimentationRoute { get; }

    bool ABExperimentationExplicitCertificates { get; }

    string TextTranslationRoute { get; }

    string TextTranslationProRoute { get; }

    string SsoRoute { get; }

    string GlossaryRoute { get; }

    string NativeFeedbackRoute { get; }
}
