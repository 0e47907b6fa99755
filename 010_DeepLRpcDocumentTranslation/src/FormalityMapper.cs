/*
 * Converts the client-side formality choice into the protobuf formality enum used in translation
 * requests, sending Unspecified for any value the switch does not recognise.
 */
using DeepL.Models.DocumentTranslation;
using Formality = DeepL.Models.DocumentTranslation.Formality;
using PbFormality = DeepL.PB.DocumentTranslation.Common.Formality;

namespace DeepL.Rpc.DocumentTranslation;

public static class FormalityMapper
{
    public static PbFormality Map(Formality.DocTransFormality formality)
    {
        return formality switch
        {
            Formality.DocTransFormality.Informal => PbFormality.PreferEnglishLess,
            Formality.DocTransFormality.Formal => PbFormality.PreferEnglishMore,
            Formality.DocTransFormality.Automatic => PbFormality.Default,
            _ => PbFormality.Unspecified,
        };
    }
}
