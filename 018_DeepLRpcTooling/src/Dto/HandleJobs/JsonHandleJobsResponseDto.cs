/*
 * Deserialization targets for a job-handling reply: each translation holds beams, and each beam
 * holds sentences with text and integer ids plus a symbol count. Arrays and strings start empty,
 * so fields missing from the JSON leave them empty rather than null.
 */
using Newtonsoft.Json;
using System;

namespace DeepL.Rpc.Tooling.Dto.HandleJobs;

internal sealed record SentenceResponseDto
{
    [JsonProperty("text")]
    public string Text { get; set; } = string.Empty;

    [JsonProperty("ids")]
    public int[] Ids { get; set; } = Array.Empty<int>();
}

internal sealed record BeamDto
{
    [JsonProperty("sentences")]
    public SentenceResponseDto[] Sentences { get; set; } = Array.Empty<SentenceResponseDto>();

    [JsonProperty("num_symbols")]
    public int NumberOfSymbols { get; set; }
}

internal sealed record TranslationDto
{
    /// <summary>
    /// Holds zero or more beams per translation, and nothing here picks among them, so callers
    /// choose which beam's sentences to use.
    /// </summary>
    [JsonProperty("beams")]
    public BeamDto[] Beams { get; set; } = Array.Empty<BeamDto>();

    [JsonProperty("quality")]
    public string Quality { get; set; } = string.Empty;
}

internal sealed record JsonHandleJobsResponseDto
{
    [JsonProperty("translations")]
    public TranslationDto[] Translations { get; set; } = Array.Empty<TranslationDto>();

    [JsonProperty("target_lang")]
    public string TargetLanguage { get; set; } = string.Empty;

    [JsonProperty("source_lang")]
    public string SourceLanguage { get; set; } = string.Empty;

    /// <summary>
    /// Stays false when the reply omits the field, because bool defaults to false.
    /// </summary>
    [JsonProperty("source_lang_is_confident")]
    public bool SourceLanguageIsConfident { get; set; }
}
