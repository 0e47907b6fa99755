/*
 * Params for getTermDictionary; the property named Id holds the termbase id and is serialized as
 * "termbaseId", beside the "xx>yy" language pair.
 */
using DeepL.Rpc.Glossary.Dto;
using Newtonsoft.Json;

namespace DeepL.Rpc.Glossary.Parameter;

internal class GetTermDictionaryParameter
{
    [JsonProperty( "termbaseId" )]
    public string Id { get; }

    [JsonProperty( "languagePair" )]
    public string LanguagePair { get; }

    public GetTermDictionaryParameter( string id, string languagePair )
    {
        Id = id;
        LanguagePair = languagePair;
    }
}
