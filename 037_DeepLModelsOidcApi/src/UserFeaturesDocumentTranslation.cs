using System.Collections.Generic;

namespace DeepL.Models.Oidc.Api;

/// <summary>
/// What the user may do with document translation: formality and the size limit per file extension
/// (with its leading period, e.g. ".docx").
/// </summary>
public sealed record UserFeaturesDocumentTranslation
{
    public UserFeaturesServiceLevel ServiceLevel { get; init; } = UserFeaturesServiceLevel.Free;

    public bool CanUseFormality { get; init; }

    public Dictionary<string, long> FileSizeLimitsInBytes { get; init; } = new();
}
