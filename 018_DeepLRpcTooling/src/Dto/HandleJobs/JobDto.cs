/*
 * One job of a request, holding its required sentences, kind, beam count, surrounding context and
 * optional style or write variants, serialized with Newtonsoft.Json.
 */
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace DeepL.Rpc.Tooling.Dto.HandleJobs;

internal sealed record JobDto
{
  [JsonProperty("sentences")]
  public required SentenceRequestDto[] Sentences { get; init; }

  [JsonProperty("kind")]
  public string Kind { get; init; } = "default";

  [JsonProperty("preferred_num_beams")]
  public int PreferredNumberOfBeams { get; init; } = 1;

  /// <summary>
  /// Unlike the init-only members, this can be set after construction, and it starts as an empty
  /// array, not null.
  /// </summary>
  [JsonProperty("raw_en_context_before")]
  public string[] ContextBefore { get; set; } = [];

  [JsonProperty("raw_en_context_after")]
  public string[] ContextAfter { get; set; } = [];

  [JsonProperty("style_variant", NullValueHandling = NullValueHandling.Ignore)]
  public string? StyleVariant { get; init; }

  [JsonProperty("write_variant_requests", NullValueHandling = NullValueHandling.Ignore)]
  public string[]? WriteVariantRequests { get; init; }

  /// <summary>
  /// Used by with expressions; arrays are copied by reference, so a copy shares Sentences and both
  /// context arrays with the original.
  /// </summary>
  [SetsRequiredMembers]
  private JobDto(JobDto original) => (Sentences, Kind, PreferredNumberOfBeams, ContextBefore, ContextAfter, StyleVariant, WriteVariantRequests) = (original.Sentences, original.Kind, original.PreferredNumberOfBeams, original.ContextBefore, original.ContextAfter, original.StyleVariant, original.WriteVariantRequests);
}
