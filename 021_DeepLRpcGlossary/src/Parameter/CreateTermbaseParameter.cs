/*
 * Params for createTermbase, carrying only the name, which the requester has already trimmed.
 */
using DeepL.Rpc.Glossary.Dto;
using Newtonsoft.Json;

namespace DeepL.Rpc.Glossary.Parameter;

internal class CreateTermbaseParameter
{
    [JsonProperty( "name" )]
    public string Name { get; }

    public CreateTermbaseParameter( string name )
    {
        Name = name;
    }
}
