/*
 * One input text of a split-into-sentences response, holding its chunks.
 */
using Newtonsoft.Json;

namespace DeepL.Rpc.Tooling.Dto.SplitIntoSentences;

internal sealed record SplitIntoSentencesTextResponseDto
{
  [JsonProperty("chunks")]
  public SplitIntoSentencesChunkResponseDto[] Chunks { get; set; } = [];
}
