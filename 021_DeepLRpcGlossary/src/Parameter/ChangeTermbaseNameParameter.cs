/*
 * Params for changeTermbaseName; the termbase id is sent under the JSON key "id", next to the
 * trimmed new name.
 */
using DeepL.Rpc.Glossary.Dto;
using Newtonsoft.Json;

namespace DeepL.Rpc.Glossary.Parameter;

internal class ChangeTermbaseNameParameter
{
    [JsonProperty( "name" )]
    public string Name { get; }

    [JsonProperty( "id" )]
    public string TermbaseId { get; }

    public ChangeTermbaseNameParameter( string name, string termbaseId )
    {
        Name = name;
        TermbaseId = termbaseId;
    }
}
