using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DeepL.Models.Oidc.Api;
using DeepL.Utilities.DI;

namespace DeepL.Models.Oidc;

/// <summary>
/// Holds the user of the app; it starts anonymous. Setting a user with another id (or signing out)
/// is a change; setting the same user again is a renewal.
/// </summary>
public sealed class CurrentUser : ICurrentUser, IUserProvider, IContainerInstance, IDisposable
{
    private readonly BehaviorSubject<IUser> user = new(new AnonymousUser());
    private readonly Subject<IUser> userChanges = new();

    public IUser User => user.Value;

    IUser IUserProvider.CurrentUser => user.Value;

    public IObservable<IUser> ObserveUserChanges => userChanges.AsObservable();

    public IObservable<IUser> ObserveUserChangesAndRenews => user.Skip(1);

    public void SetUser(IUser newUser)
    {
        var isChange = newUser.IsAnonymous != User.IsAnonymous || newUser.UserId != User.UserId;
        user.OnNext(newUser);
        if (isChange)
        {
            userChanges.OnNext(newUser);
        }
    }

    public void Dispose()
    {
        user.Dispose();
        userChanges.Dispose();
    }
}
