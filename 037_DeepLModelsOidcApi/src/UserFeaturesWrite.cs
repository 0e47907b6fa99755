namespace DeepL.Models.Oidc.Api;

/// <summary>
/// What the user may do with Write.
/// </summary>
public sealed record UserFeaturesWrite
{
    public UserFeaturesServiceLevel ServiceLevel { get; init; } = UserFeaturesServiceLevel.Free;

    public int MaxCharactersCountPerRequest { get; init; }
}
