/*
 * Top level of a split-into-sentences response, holding a language section plus the texts, each
 * split into chunks of sentences.
 */
using Newtonsoft.Json;

namespace DeepL.Rpc.Tooling.Dto.SplitIntoSentences;

internal sealed record SplitIntoSentencesResponseDto
{
  [JsonProperty("lang")]
  public SplitIntoSentencesLangResponseDto Lang { get; set; } = new SplitIntoSentencesLangResponseDto();

  [JsonProperty("texts")]
  public SplitIntoSentencesTextResponseDto[] Texts { get; set; } = [];
}
