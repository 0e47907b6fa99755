/*
 * Converts the optional domain formality to the protobuf formality mode for the formality dropdown
 * mapper. A null or unlisted value returns Unset.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal static class DocTransStatisticFormalityMapper
{
    public static TranslatorFormalityMode Map(DocTransStatisticFormality? formality)
    {
        return formality switch
        {
            DocTransStatisticFormality.Formal => TranslatorFormalityMode.Formal,
            DocTransStatisticFormality.Kindly => TranslatorFormalityMode.Kindly,
            DocTransStatisticFormality.Informal => TranslatorFormalityMode.Informal,
            _ => TranslatorFormalityMode.Unset,
        };
    }
}
