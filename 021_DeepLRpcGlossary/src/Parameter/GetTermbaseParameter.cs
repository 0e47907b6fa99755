/*
 * Params for getTermbaseInfo; the termbase id string is sent under the JSON key "id".
 */
using DeepL.Rpc.Glossary.Dto;
using Newtonsoft.Json;

namespace DeepL.Rpc.Glossary.Parameter;

internal class GetTermbaseParameter
{
    [JsonProperty( "id" )]
    public string TermbaseId { get; }

    public GetTermbaseParameter( string termbaseId )
    {
        TermbaseId = termbaseId;
    }
}
