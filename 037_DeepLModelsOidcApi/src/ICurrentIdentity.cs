namespace DeepL.Models.Oidc.Api;

/// <summary>
/// The signed-in identity's session, and why it ended when it ended without the user asking.
/// </summary>
public interface ICurrentIdentity
{
    /// <summary>
    /// The session as it is now, without renewing it.
    /// </summary>
    AccessTokenResult GetAccessTokenWithoutRefresh();

    /// <summary>
    /// The user has seen the involuntary logout; it is no longer reported.
    /// </summary>
    void ApproveInvoluntarilyLogoutReason();
}
