using System;

namespace DeepL.Models.Oidc.Api;

/// <summary>
/// The current user's features and their changes.
/// </summary>
public interface ICurrentUserFeatures
{
    UserFeatures UserFeatures { get; }

    IObservable<UserFeatures> ObserveUserFeatureChanges { get; }
}
