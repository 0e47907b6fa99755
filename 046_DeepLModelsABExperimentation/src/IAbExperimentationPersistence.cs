using System.Collections.Immutable;
using System.IO;

namespace DeepL.Models.ABExperimentation;

/// <summary>
///     Persister for <see cref="IAbExperiment" /> objects.
/// </summary>
public interface IAbExperimentationPersistence
{
    /// <summary>
    ///     Loads <see cref="IAbExperiment" /> objects from disk. May return null when the objects have not been
    ///     persisted before.
    /// </summary>
    /// <exception cref="IOException">Failed to load the file from disk due to a reason such as wrong file format.</exception>
    IImmutableList<IAbExperiment> Load();

    /// <summary>
    ///     Persists the given <see cref="IAbExperiment" /> objects. Meant to be stored in a file.
    /// </summary>
    /// <exception cref="IOException">Saving process failed, e.g. not having permission.</exception>
    void Save(IImmutableList<IAbExperiment> experiments);
}
