using Newtonsoft.Json;

namespace DeepL.Rpc.Tooling.Dto.SplitIntoSentences;

/// <summary>
/// The source language chosen by the user; "auto" asks the backend to detect it.
/// </summary>
internal sealed record SplitIntoSentenceLangDto
{
  [JsonProperty("lang_user_selected")]
  public required string SelectedSourceLanguage { get; init; }
}
