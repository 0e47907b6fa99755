/*
 * A single sentence in a job, with a required numeric id and text and an optional prefix that
 * defaults to an empty string.
 */
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace DeepL.Rpc.Tooling.Dto.HandleJobs;

internal sealed record SentenceRequestDto
{
  [JsonProperty("id")]
  public required int Id { get; init; }

  [JsonProperty("text")]
  public required string Text { get; init; }

  [JsonProperty("prefix")]
  public string Prefix { get; init; } = string.Empty;

  [SetsRequiredMembers]
  private SentenceRequestDto(SentenceRequestDto original) => (Id, Text, Prefix) = (original.Id, original.Text, original.Prefix);
}
