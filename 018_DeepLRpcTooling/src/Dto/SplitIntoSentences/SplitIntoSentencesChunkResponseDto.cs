/*
 * One chunk of a split-into-sentences response, listing its sentences.
 */
using Newtonsoft.Json;

namespace DeepL.Rpc.Tooling.Dto.SplitIntoSentences;

internal sealed record SplitIntoSentencesChunkResponseDto
{
  [JsonProperty("sentences")]
  public SplitIntoSentencesSentenceResponseDto[] Sentences { get; set; } = [];
}
