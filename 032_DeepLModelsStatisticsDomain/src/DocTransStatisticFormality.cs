/*
 * Formality values for document translation statistics; PreferredFormal and PreferredInformal
 * equal Formal (1) and Informal (2).
 */
namespace DeepL.Models.Statistics.Domain;

public enum DocTransStatisticFormality
{
    Unspecified,
    Formal,
    Informal,
    Automatic,
    Kindly,
    Default,
    PreferredConsistent,
    PreferredFormal = Formal,
    PreferredInformal = Informal,
}
