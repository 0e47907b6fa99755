/*
 * Termbase result as received; Id is a GUID string that the requester passes to Guid.Parse, and
 * each nested dictionary info carries an "xx>yy" language pair.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DeepL.Rpc.Glossary.Dto;

internal class TermbaseDto
{
    [JsonProperty( "id" )]
    public string Id { get; set; } = string.Empty!;

    [JsonProperty( "name" )]
    public string Name { get; set; } = string.Empty!;

    /// <summary>
    /// Single-letter code: "a", "e" and "u" become Admin, Edit and Use, and anything else becomes
    /// None.
    /// </summary>
    [JsonProperty( "rights" )]
    public string Rights { get; set; } = string.Empty;

    [JsonProperty( "termDictionaries")]
    public List<TermDictionaryInfoDto> TermDictionaryInfos { get; set; } = new List<TermDictionaryInfoDto>();
}
