namespace DeepL.Models.Oidc.Api;

/// <summary>
/// State of an account's subscription; states the client does not know are Unknown.
/// </summary>
public enum SubscriptionStatus
{
    Unknown,
    Active,
    ActiveTrial
}
