namespace DeepL.Models.Oidc.Api;

/// <summary>
/// What the user may do with the text translator.
/// </summary>
public sealed record UserFeaturesTranslator
{
    public UserFeaturesServiceLevel ServiceLevel { get; init; } = UserFeaturesServiceLevel.Free;

    public int MaxCharacterCountPerRequest { get; init; }
}
