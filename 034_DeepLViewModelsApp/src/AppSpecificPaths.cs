using System.IO;
using DeepL.Models.App;
using DeepL.Utilities.DI;

namespace DeepL.ViewModels.App;

/// <summary>
/// The program's files for the current user, under the company folder in roaming application
/// data (the folder the log files are in too). A root given to the constructor replaces that
/// folder.
/// </summary>
[Singleton]
public class AppSpecificPaths : IAppSpecificPaths
{
    private const string companyFolderName = "DeepL_SE";

    public AppSpecificPaths(string? rootDirectory = null)
    {
        RootDirectory = rootDirectory ?? Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), companyFolderName);
    }

    public string RootDirectory { get; }

    public string OptionsFile => Path.Combine(RootDirectory, "options.json");

    public string SavedDocumentTranslationsFile => Path.Combine(RootDirectory, "savedDocumentTranslations.json");

    public string SavedDocumentTranslationsDatabaseFile => Path.Combine(RootDirectory, "savedDocumentTranslations.db");

    public string SavedTranslationsDatabaseFile => Path.Combine(RootDirectory, "savedTranslations.db");

    public string AbExperimentsFile => Path.Combine(RootDirectory, "abExperiments.json");

    public string AbExperimentOverwritesFile => Path.Combine(RootDirectory, "abExperimentOverwrites.json");
}
