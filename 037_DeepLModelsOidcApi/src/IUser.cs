using System;

namespace DeepL.Models.Oidc.Api;

/// <summary>
/// The person using the app: anonymous until signed in, then an account with its product.
/// </summary>
public interface IUser
{
    bool IsLoggedIn { get; }

    bool IsAnonymous { get; }

    bool UsingAnAccount { get; }

    bool IsFreeAccount { get; }

    bool IsProAccount { get; }

    /// <summary>
    /// Null while anonymous.
    /// </summary>
    Guid? UserId { get; }

    string? OrganisationId { get; }

    AccountProduct AccountProduct { get; }

    TeamStatus TeamStatus { get; }

    UserFeatures UserFeatures { get; }
}
