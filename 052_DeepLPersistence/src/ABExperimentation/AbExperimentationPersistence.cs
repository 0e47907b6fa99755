/*
 * Loads and saves the synced A/B experiments through one stream provider bound to the experiments
 * file, and hands them out as immutable lists.
 */
using System.Collections.Immutable;
using DeepL.Models.ABExperimentation;
using DeepL.Models.App;

namespace DeepL.Persistence.ABExperimentation;

/// <summary>
/// Keeps the experiments synced at the last start in a file, for the next start.
/// </summary>
internal sealed class AbExperimentationPersistence(
    IAppSpecificPaths appSpecificPaths,
    Func<string, IStreamProvider> streamProviderFactory,
    ISerializer serializer) : IAbExperimentationPersistence
{
    private readonly IStreamProvider streamProvider = streamProviderFactory(appSpecificPaths.AbExperimentsFile);

    public IImmutableList<IAbExperiment> Load()
    {
        using var stream = streamProvider.OpenRead();
        // Gives the shared empty immutable list when nothing is stored or the content deserializes
        // to null; entries are read as the concrete AbExperiment type and exposed through the
        // interface.
        return stream is null
            ? ImmutableList<IAbExperiment>.Empty
            : (serializer.Deserialize<List<AbExperiment>>(stream) ?? []).ToImmutableList<IAbExperiment>();
    }

    public void Save(IImmutableList<IAbExperiment> experiments)
    {
        using var stream = streamProvider.OpenWrite();
        serializer.Serialize(stream, experiments);
    }
}
