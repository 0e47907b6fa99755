/*
 * One split-off sentence with its prefix and text, both left as empty strings when absent from the
 * JSON.
 */
using Newtonsoft.Json;

namespace DeepL.Rpc.Tooling.Dto.SplitIntoSentences;

internal sealed record SplitIntoSentencesSentenceResponseDto
{
  [JsonProperty("prefix")]
  public string Prefix { get; set; } = string.Empty;

  [JsonProperty("text")]
  public string Text { get; set; } = string.Empty;
}
