/*
 * Records that build a job-handling request body: the top record holds common parameters, a jobs
 * array, a language block with a nested preference, a timestamp and a priority. Members marked
 * required must be set in the object initializer, while the others fall back to their defaults.
 */
using Newtonsoft.Json;

namespace DeepL.Rpc.Tooling.Dto.HandleJobs;

internal sealed record PreferenceDto
{
    [JsonProperty("default")]
    public string Default { get; init; } = "default";

    /// <summary>
    /// Typed as object and defaulting to a bare instance, which Newtonsoft.Json writes as an empty
    /// JSON object {}.
    /// </summary>
    [JsonProperty("weight")]
    public object Weight { get; init; } = new();
}

internal sealed record LangDto
{
    /// <summary>
    /// Written under source_lang_computed, whereas the response record reads the language back from
    /// source_lang.
    /// </summary>
    [JsonProperty("source_lang_computed")]
    public required string SourceLanguage { get; init; }

    [JsonProperty("target_lang")]
    public required string TargetLanguage { get; init; }

    [JsonProperty("preference")]
    public PreferenceDto Preference { get; init; } = new();
}

internal sealed record JsonHandleJobsRequestDto
{
    [JsonProperty("commonJobParams")]
    public required CommonJobParamsDto CommonJobParams { get; init; }

    [JsonProperty("jobs")]
    public required JobDto[] Jobs { get; init; }

    [JsonProperty("lang")]
    public required LangDto Lang { get; init; }

    [JsonProperty("timestamp")]
    public required long Timestamp { get; init; }

    [JsonProperty("priority")]
    public int Priority { get; init; } = 1;
}
