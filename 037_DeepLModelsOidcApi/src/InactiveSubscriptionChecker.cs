using DeepL.Utilities.DI;

namespace DeepL.Models.Oidc.Api;

/// <summary>
/// An account whose features no longer include document translation has an inactive subscription;
/// anonymous users are not asked about one.
/// </summary>
internal sealed class InactiveSubscriptionChecker(IUserProvider userProvider) : IInactiveSubscriptionChecker, IContainerInstance
{
    public Task<InactiveSubscriptionCheckResult> CheckAsync()
    {
        IUser user = userProvider.CurrentUser;
        return Task.FromResult(user.UsingAnAccount && !user.UserFeatures.CanAccessProduct(UserProduct.DocumentTranslation)
            ? InactiveSubscriptionCheckResult.InactiveSubscription
            : InactiveSubscriptionCheckResult.OK);
    }
}
