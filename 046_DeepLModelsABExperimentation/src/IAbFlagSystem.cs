namespace DeepL.Models.ABExperimentation;

/// <summary>
///     Manages a list of A/B test information in a snapshot state. The presenter is the heart of the A/B testing mechanism
///     as it chooses a variant for an A/B test by its name for a current user. The returned variant may differ between
///     calling the presenter multiple times even with the same method parameter.
/// </summary>
public interface IAbFlagSystem
{
    /// <summary>
    ///     Chooses the variant for the A/B test name for a current user. There are multiple ways to determine the chosen
    ///     variant.
    /// </summary>
    /// <param name="name">The name of the A/B test to determine the experiment variant from.</param>
    Utilities.ABExperimentation.AbVariant ChooseVariantFor(string name);

    /// <summary>
    ///     For the A/B test name that is currently just trying to be getting accessed, this method
    ///     returns the variant and the reason of its choice. Could have been possibly also found out by calling something
    ///     like
    ///     DidChooseVariantBecauseOf prior to getting access to <see cref="ChooseVariantFor" />. This solution here was chosen
    ///     as it omits a dependency for an A/B test system implementation, as an explicit choice is mandatory on its own
    ///     intention.
    /// </summary>
    /// <param name="name">The name of the A/B test to trying to get accessed.</param>
    IAbReasonedVariantChoice ChooseReasonablyAVariantFor(string name);
}
