/*
 * Loads and saves the A/B experiment overwrite list as a serialized file whose path comes from the
 * app-specific paths. The stream provider for that file is created once, when the instance is
 * built.
 */
using DeepL.Models.ABExperimentation;
using DeepL.Models.App;

namespace DeepL.Persistence.ABExperimentation;

/// <summary>
/// Keeps the A/B overwrites set in the hidden menu in a file.
/// </summary>
internal sealed class AbExperimentationOverwritePersistence(
    IAppSpecificPaths appSpecificPaths,
    Func<string, IStreamProvider> streamProviderFactory,
    ISerializer serializer) : IAbExperimentationOverwritePersistence
{
    private readonly IStreamProvider streamProvider = streamProviderFactory(appSpecificPaths.AbExperimentOverwritesFile);

    public IList<IAbExperimentOverwrite> Load()
    {
        using var stream = streamProvider.OpenRead();
        // With no stored file, or content that deserializes to null, this returns an empty list
        // rather than null.
        return stream is null
            ? []
            : (serializer.Deserialize<List<AbExperimentOverwrite>>(stream) ?? []).ToList<IAbExperimentOverwrite>();
    }

    public void Save(IList<IAbExperimentOverwrite> overrides)
    {
        using var stream = streamProvider.OpenWrite();
        serializer.Serialize(stream, overrides);
    }
}
