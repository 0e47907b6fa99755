namespace DeepL.Models.App;

/// <summary>
/// Where the program keeps its files for the current user.
/// </summary>
public interface IAppSpecificPaths
{
    string OptionsFile { get; }

    string SavedDocumentTranslationsFile { get; }

    string SavedDocumentTranslationsDatabaseFile { get; }

    string SavedTranslationsDatabaseFile { get; }

    string AbExperimentsFile { get; }

    string AbExperimentOverwritesFile { get; }
}
