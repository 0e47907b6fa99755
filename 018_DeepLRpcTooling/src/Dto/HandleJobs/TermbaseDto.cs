/*
 * Termbase reference with an optional string id and a numeric dictionary id.
 */
using Newtonsoft.Json;

namespace DeepL.Rpc.Tooling.Dto.HandleJobs;

internal record TermbaseDto
{
  [JsonProperty("id")]
  public string? Id { get; init; }

  [JsonProperty("dictionaryId")]
  public int DictionaryId { get; init; }
}
