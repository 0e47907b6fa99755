namespace DeepL.Models.Oidc.Api;

/// <summary>
/// The session's access token (empty when signed out) and, after a logout the user did not ask
/// for, its reason.
/// </summary>
public sealed record AccessTokenResult(string AccessToken, string? InvoluntaryLogoutReason = null)
{
    public bool IsInvoluntarilyLogout() => InvoluntaryLogoutReason != null;
}
