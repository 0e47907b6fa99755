namespace DeepL.Models.Oidc.Api;

/// <summary>
/// Level of service a user gets for one product.
/// </summary>
public enum UserFeaturesServiceLevel
{
    Unknown,
    Free,
    Pro,
    Premium,
    Trial,
    Selection
}
