/*
 * Params for getTermDictionaries; unlike the other parameter types, it takes a Guid and converts
 * it to a string itself.
 */
using System;
using DeepL.Rpc.Glossary.Dto;
using Newtonsoft.Json;

namespace DeepL.Rpc.Glossary.Parameter;

internal class GetTermDictionariesParameters
{
    [JsonProperty( "termbaseId" )]
    public string TermbaseId { get; }

    public GetTermDictionariesParameters( Guid termbaseId )
    {
        TermbaseId = termbaseId.ToString();
    }
}
