using Newtonsoft.Json;

namespace DeepL.Rpc.Tooling.Dto.SplitIntoSentences;

/// <summary>
/// Params of LMT_split_text: the texts (one a line of the input) and the language to split them
/// as.
/// </summary>
internal sealed record SplitIntoSentencesRequestDto
{
  [JsonProperty("texts")]
  public required string[] Texts { get; init; }

  [JsonProperty("lang")]
  public required SplitIntoSentenceLangDto Lang { get; init; }
}
