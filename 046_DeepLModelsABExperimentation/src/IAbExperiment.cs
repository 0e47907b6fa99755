namespace DeepL.Models.ABExperimentation;

/// <summary>
///     A/B test experiment as defined on the colossus to "join" with the current A/B Experimentation information for the user.
/// </summary>
public interface IAbExperiment
{
    int Id { get; }

    string Name { get; }

    Utilities.ABExperimentation.AbVariant Variant { get; }

    int Breakout { get; }

    AbExperimentType Type { get; }
}

/// <summary>
/// Explicit numeric values, so persisted or transmitted types keep their meaning if members are
/// reordered.
/// </summary>
public enum AbExperimentType
{
    /// <summary>
    ///     An experiment that is defined on colossus and being used in DeepL App.
    /// </summary>
    App = 0,

    /// <summary>
    ///     An experiment that is defined on colossus and being used in Website.
    /// </summary>
    Web = 1,

    /// <summary>
    ///     An experiment defined in colossus whose result should just be passed through by DeepL App.
    /// </summary>
    PassThrough = 2,

    /// <summary>
    ///     An app experiment whose variant is fixed once chosen.
    /// </summary>
    Static = 3,

    /// <summary>
    ///     An experiment run by the server's bandit transformer.
    /// </summary>
    TransformerBandit = 4,

    /// <summary>
    ///     An experiment run by the server's targeted A/B transformer.
    /// </summary>
    TransformerTargetAB = 5,
}
