namespace DeepL.Models.Oidc.Api;

/// <summary>
/// Whether the user's subscription lets them use a paid service right now.
/// </summary>
public enum InactiveSubscriptionCheckResult
{
    OK,
    InactiveSubscription
}
