using DeepL.Models.Oidc.Api;
using DeepL.Utilities.DI;

namespace DeepL.Models.Oidc;

/// <summary>
/// Keeps the session of the signed-in identity and the reason of an involuntary logout until the
/// user has seen it.
/// </summary>
public sealed class CurrentIdentity : ICurrentIdentity, IContainerInstance
{
    private readonly object gate = new();
    private AccessTokenResult accessToken = new(string.Empty);

    public AccessTokenResult GetAccessTokenWithoutRefresh()
    {
        lock (gate)
        {
            return accessToken;
        }
    }

    public void ApproveInvoluntarilyLogoutReason()
    {
        lock (gate)
        {
            accessToken = accessToken with { InvoluntaryLogoutReason = null };
        }
    }

    public void SignIn(string token)
    {
        lock (gate)
        {
            accessToken = new AccessTokenResult(token);
        }
    }

    /// <summary>
    /// A null reason is a logout the user asked for.
    /// </summary>
    public void SignOut(string? involuntaryLogoutReason)
    {
        lock (gate)
        {
            accessToken = new AccessTokenResult(string.Empty, involuntaryLogoutReason);
        }
    }
}
