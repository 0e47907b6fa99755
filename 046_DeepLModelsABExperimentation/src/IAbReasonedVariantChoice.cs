namespace DeepL.Models.ABExperimentation;

/// <summary>
///     Combined representation of an A/B test experiment variant and the reason of its choice.
/// </summary>
public interface IAbReasonedVariantChoice
{
    /// <summary>
    ///     The variant that the A/B test was set to if any.
    /// </summary>
    Utilities.ABExperimentation.AbVariant Choice { get; }

    /// <summary>
    ///     The reason for the current chosen variant.
    /// </summary>
    AbVariantChoiceReason Reason { get; }
}

/// <summary>
/// Explicit values keep each reason stable for code that stores or compares them. Fallback is
/// reported when no other source knows the experiment.
/// </summary>
public enum AbVariantChoiceReason
{
    /// <summary>
    ///     The A/B test is currently in use.
    /// </summary>
    InUse = 0,

    /// <summary>
    ///     The A/B test has been overwritten.
    /// </summary>
    Overwrite = 1,

    /// <summary>
    ///     A/B test was applied an original value.
    /// </summary>
    Original = 2,

    /// <summary>
    ///     A/B test could not be found.
    /// </summary>
    Fallback = 3,
}
