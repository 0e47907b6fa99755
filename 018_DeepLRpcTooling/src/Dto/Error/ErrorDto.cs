/*
 * Newtonsoft.Json maps an error object's code, message and nested data.what text onto these
 * records; missing strings and data default to non-null values.
 */
using Newtonsoft.Json;

namespace DeepL.Rpc.Tooling.Dto.Error;

internal sealed record ErrorDataDto
{
    [JsonProperty("what")]
    public string ErrorDetails { get; set; } = string.Empty;
}

internal sealed record ErrorDto
{
    [JsonProperty("code")]
    public int Code { get; set; }

    [JsonProperty("message")]
    public string Message { get; set; } = string.Empty;

    [JsonProperty("data")]
    public ErrorDataDto Data { get; set; } = new();
}
