/*
 * Params for getTermbaseAccessToken, sending the termbase id string under the JSON key
 * "termbaseId".
 */
using DeepL.Rpc.Glossary.Dto;
using Newtonsoft.Json;

namespace DeepL.Rpc.Glossary.Parameter;

internal class GetTermbaseAccessTokenParameter
{
    [JsonProperty( "termbaseId" )]
    public string TermbaseId { get; }

    public GetTermbaseAccessTokenParameter( string termbaseId )
    {
        TermbaseId = termbaseId;
    }
}
