/*
 * Summary of a term dictionary nested inside a termbase result; IsReady stays true when the JSON
 * omits "ready".
 */
using Newtonsoft.Json;

namespace DeepL.Rpc.Glossary.Dto;

internal class TermDictionaryInfoDto
{
    [JsonProperty( "id" )]
    public int Id { get; set; }

    [JsonProperty( "languagePair" )]
    public string LanguagePair { get; set; } = string.Empty;

    [JsonProperty( "ready" )]
    public bool IsReady { get; set; } = true;
}
