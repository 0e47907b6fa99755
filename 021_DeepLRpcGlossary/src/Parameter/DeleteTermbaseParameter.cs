/*
 * Params for deleteTermbase; the termbase id string is sent under the JSON key "id".
 */
using DeepL.Rpc.Glossary.Dto;
using Newtonsoft.Json;

namespace DeepL.Rpc.Glossary.Parameter;

internal class DeleteTermbaseParameter
{
    [JsonProperty( "id" )]
    public string TermbaseId { get; }

    public DeleteTermbaseParameter( string termbaseId )
    {
        TermbaseId = termbaseId;
    }
}
