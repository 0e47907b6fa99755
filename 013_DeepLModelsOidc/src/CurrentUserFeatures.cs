using System;
using System.Reactive.Linq;
using DeepL.Models.Oidc.Api;
using DeepL.Utilities.DI;

namespace DeepL.Models.Oidc;

/// <summary>
/// The features of the current user, following every change and renewal of the user.
/// </summary>
public sealed class CurrentUserFeatures : ICurrentUserFeatures, IContainerInstance
{
    private readonly ICurrentUser currentUser;

    public CurrentUserFeatures(ICurrentUser currentUser)
    {
        this.currentUser = currentUser;
    }

    public UserFeatures UserFeatures => currentUser.User.UserFeatures;

    public IObservable<UserFeatures> ObserveUserFeatureChanges =>
        currentUser.ObserveUserChangesAndRenews.Select(user => user.UserFeatures);
}
