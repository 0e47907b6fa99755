/*
 * Params for changeTermDictionary: the termbase id, the "xx>yy" language pair, the id of the
 * dictionary being replaced, and the full entry text as tab-separated lines joined by newlines.
 */
using DeepL.Rpc.Glossary.Dto;
using Newtonsoft.Json;

namespace DeepL.Rpc.Glossary.Parameter;

internal class ChangeTermDictionaryParameters
{
    [JsonProperty( "termbaseId" )]
    public string TermbaseId { get; }

    [JsonProperty( "languagePair" )]
    public string LanguagePair { get; }
    
    [JsonProperty( "previousId" )]
    public int PreviousId { get; }

    [JsonProperty( "entries" )]
    public string Entries { get; }

    public ChangeTermDictionaryParameters( string termbaseId, string languagePair, int previousId, string entries )
    {
        TermbaseId = termbaseId;
        LanguagePair = languagePair;
        PreviousId = previousId;
        Entries = entries;
    }
}
