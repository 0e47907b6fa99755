using System;
using DeepL.Models.Oidc.Api;

namespace DeepL.Models.Account;

/// <summary>
/// Signing in and out, and the user that results.
/// </summary>
public interface ILoginFacade
{
    IUser CurrentUser { get; }

    /// <summary>
    /// Emits the new user on every sign-in and sign-out.
    /// </summary>
    IObservable<IUser> ObserveUserChanges { get; }

    /// <summary>
    /// Signs the user out; the app then offers the login again.
    /// </summary>
    void LogoutAndShowLogin();
}
