namespace DeepL.Models.Oidc.Api;

/// <summary>
/// The kind of subscription an account has; accounts without one count as Free.
/// </summary>
public enum AccountSubscriptionType
{
    Free,
    Premium,
    Teams,
    Api
}
