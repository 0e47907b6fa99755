using System.Collections.Generic;

namespace DeepL.Models.ABExperimentation;

/// <summary>
///     The idea is to overwrite <see cref="IAbExperiment" /> objects that have been retrieved from Marketing Service.
///     This gives us the possibility to test certain variants locally in the dev app mode, without making changes to the
///     actual experiment on the server side.
/// </summary>
public interface IAbExperimentationOverwritePersistence
{
    /// <summary>
    ///     Loads overwrites from disk. Meant to be stored in various files.
    /// </summary>
    IList<IAbExperimentOverwrite> Load();

    /// <summary>
    ///     Persist the given list of overrides.
    /// </summary>
    void Save(IList<IAbExperimentOverwrite> overrides);
}
