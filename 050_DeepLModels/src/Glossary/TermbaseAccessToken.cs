namespace DeepL.Models.Glossary;

/// <summary>
/// A token that grants access to one termbase until it expires.
/// </summary>
public sealed class TermbaseAccessToken
{
    public TermbaseAccessToken(string token, int lifetimeSeconds, DateTimeOffset expirationTime)
    {
        Token = token;
        LifetimeSeconds = lifetimeSeconds;
        ExpirationTime = expirationTime;
    }

    public string Token { get; }

    public int LifetimeSeconds { get; }

    public DateTimeOffset ExpirationTime { get; }
}
