/*
 * Job parameter settings written to JSON by Newtonsoft.Json; only Mode must be supplied, and the
 * rest default to browser type 1, quality "normal" and text type "plaintext".
 */
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace DeepL.Rpc.Tooling.Dto.HandleJobs;

internal sealed record CommonJobParamsDto
{
  [JsonProperty("mode")]
  public required string Mode { get; init; }

  /// <summary>
  /// Left out of the JSON when null, as is style_variant; Termbase has no such setting.
  /// </summary>
  [JsonProperty("regionalVariant", NullValueHandling = NullValueHandling.Ignore)]
  public string? RegionalVariant { get; init; }

  [JsonProperty("browserType")]
  public int BrowserType { get; init; } = 1;

  [JsonProperty("quality")]
  public string Quality { get; init; } = "normal";

  [JsonProperty("style_variant", NullValueHandling = NullValueHandling.Ignore)]
  public string? StyleVariant { get; init; }

  [JsonProperty("textType")]
  public string TextType { get; init; } = "plaintext";

  [JsonProperty("termbase")]
  public TermbaseDto? Termbase { get; init; }

  /// <summary>
  /// Replaces the default record copy used by with expressions; it copies references, so a copy
  /// shares its Termbase instance with the original.
  /// </summary>
  [SetsRequiredMembers]
  private CommonJobParamsDto(CommonJobParamsDto original) => (Mode, RegionalVariant, BrowserType, Quality, StyleVariant, TextType, Termbase) = (original.Mode, original.RegionalVariant, original.BrowserType, original.Quality, original.StyleVariant, original.TextType, original.Termbase);
}
