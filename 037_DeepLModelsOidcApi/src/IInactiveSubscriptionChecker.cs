namespace DeepL.Models.Oidc.Api;

/// <summary>
/// Checks, before a document goes to the service, that a signed-in user's subscription is active.
/// </summary>
public interface IInactiveSubscriptionChecker
{
    Task<InactiveSubscriptionCheckResult> CheckAsync();
}
