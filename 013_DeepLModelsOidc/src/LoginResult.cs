/*
 * Immutable record holding a login outcome: tokens with expiry, user identity and an error code,
 * with unset properties left as empty strings, Guid.Empty or DateTimeOffset.MinValue.
 */
using System;

namespace DeepL.Models.Oidc;

public sealed record LoginResult
{
    public string AccessToken { get; init; } = string.Empty;

    public DateTimeOffset AccessTokenExpiration { get; init; } = DateTimeOffset.MinValue;

    public string RefreshToken { get; init; } = string.Empty;

    public string IdentityToken { get; init; } = string.Empty;

    public LoginError Error { get; init; } = LoginError.None;

    public string ErrorText { get; init; } = string.Empty;

    /// <summary>
    /// Reads only Error, so a non-empty ErrorText with Error None still counts as success.
    /// </summary>
    public bool IsError => Error != LoginError.None;

    public string UserName { get; init; } = string.Empty;

    public string UserEmail { get; init; } = string.Empty;

    public Guid AccountId { get; init; } = Guid.Empty;
}
