/*
 * Access-token result; ExpirationTime stays a string here and the requester turns it into a
 * DateTimeOffset with DateTimeOffset.Parse.
 */
using Newtonsoft.Json;

namespace DeepL.Rpc.Glossary.Dto;

internal class TermbaseAccessTokenDto
{
    [JsonProperty( "lifetimeSeconds" )]
    public int LifetimeSeconds { get; set; }

    [JsonProperty( "token" )]
    public string Token { get; set; } = string.Empty;

    [JsonProperty( "expirationTime" )]
    public string ExpirationTime { get; set; } = string.Empty;
}
