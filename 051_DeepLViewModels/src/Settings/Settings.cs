using System.IO;
using DeepL.Utilities.DI;
using Newtonsoft.Json;

namespace DeepL.ViewModels.Settings;

/// <summary>
/// Reads the settings file shipped beside the program, a flat JSON object with one value per
/// property. Values missing from the file stay empty.
/// </summary>
public sealed class Settings : ISettings, IContainerInstance
{
    public const string FileName = "settings.json";

    public string Version { get; set; } = "";
    public string Address { get; set; } = "";
    public string AlternateAddress { get; set; } = "";
    public string Server { get; set; } = "";
    public string AccountServiceRoute { get; set; } = "";
    public string DocTransRoute { get; set; } = "";
    public string SupportRoute { get; set; } = "";
    public string StatisticsRoute { get; set; } = "";
    public string ABExperimentationRoute { get; set; } = "";
    public bool ABExperimentationExplicitCertificates { get; set; }
    public string TextTranslationRoute { get; set; } = "";
    public string TextTranslationProRoute { get; set; } = "";
    public string SsoRoute { get; set; } = "";
    public string GlossaryRoute { get; set; } = "";
    public string NativeFeedbackRoute { get; set; } = "";

    public Settings() : this(Path.Combine(AppContext.BaseDirectory, FileName))
    {
    }

    /// <summary>
    /// A missing file is an error: the program cannot reach any server without it.
    /// </summary>
    public Settings(string filePath)
    {
        JsonConvert.PopulateObject(File.ReadAllText(filePath), this);
    }
}
