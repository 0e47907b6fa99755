using System;

namespace DeepL.Models.Oidc.Api;

/// <summary>
/// The signed-in (or anonymous) user and its changes.
/// </summary>
public interface ICurrentUser
{
    IUser User { get; }

    /// <summary>
    /// Emits when another user signs in or the user signs out.
    /// </summary>
    IObservable<IUser> ObserveUserChanges { get; }

    /// <summary>
    /// Emits on user changes and also when the same user's data is renewed.
    /// </summary>
    IObservable<IUser> ObserveUserChangesAndRenews { get; }
}
