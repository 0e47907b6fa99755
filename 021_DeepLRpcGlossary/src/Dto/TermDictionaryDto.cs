/*
 * Receives one term dictionary from a JSON-RPC result; Entries holds newline-separated
 * "term<TAB>translation" lines that the requester parses.
 */
using Newtonsoft.Json;

namespace DeepL.Rpc.Glossary.Dto;

internal class TermDictionaryDto
{
    [JsonProperty( "id" )]
    public int Id { get; set; }
    
    [JsonProperty( "languagePair" )]
    public string LanguagePair { get; set; } = string.Empty;

    [JsonProperty( "entries" )]
    public string Entries { get; set; } = string.Empty;

}
