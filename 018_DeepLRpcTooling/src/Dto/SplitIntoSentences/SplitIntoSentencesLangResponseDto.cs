using Newtonsoft.Json;

namespace DeepL.Rpc.Tooling.Dto.SplitIntoSentences;

/// <summary>
/// The language the backend detected, as its code (e.g. "EN"); null when the reply has none.
/// </summary>
internal sealed record SplitIntoSentencesLangResponseDto
{
  [JsonProperty("detected")]
  public string? DetectedLanguage { get; set; }
}
