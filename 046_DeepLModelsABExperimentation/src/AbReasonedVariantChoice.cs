/*
 * Pairs a chosen variant with the reason it was picked, as returned by
 * ChooseReasonablyAVariantFor.
 */
using DeepL.Utilities.ABExperimentation;

namespace DeepL.Models.ABExperimentation;

internal class AbReasonedVariantChoice(AbVariant choice, AbVariantChoiceReason reason) : IAbReasonedVariantChoice
{
    public AbVariant Choice { get; } = choice;
    public AbVariantChoiceReason Reason { get; } = reason;
}
