/*
 * Answers each user query with a fixed value, so no account data is needed; its features are the
 * same ones AccountUser gives a free account.
 */
using System;
using DeepL.Models.Oidc.Api;

namespace DeepL.Models.Oidc;

/// <summary>
/// Nobody is signed in: no account, the free offline features.
/// </summary>
public sealed class AnonymousUser : IUser
{
    public bool IsLoggedIn => false;
    public bool IsAnonymous => true;
    public bool UsingAnAccount => false;
    /// <summary>
    /// Free and Pro are both false here, since there is no account to classify.
    /// </summary>
    public bool IsFreeAccount => false;
    public bool IsProAccount => false;
    public Guid? UserId => null;
    public string? OrganisationId => null;
    public AccountProduct AccountProduct => AccountProduct.Unspecified;
    public TeamStatus TeamStatus => TeamStatus.Unknown;
    public UserFeatures UserFeatures => UserFeatures.OfflineDefault;
}
