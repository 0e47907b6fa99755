using DeepL.Models.Oidc.Api;
using DeepL.Utilities.DI;

namespace DeepL.Models.HardBlock;

/// <summary>
/// A request is blocked when the user may not use the translator (e.g. an admin deactivated it
/// after the popup opened); the main translator then shows why.
/// </summary>
internal sealed class HardBlockChecker(ICurrentUserFeatures currentUserFeatures) : IHardBlockChecker, IContainerInstance
{
    public Task<bool> IsRequestHardBlockedAsync(string text)
        => Task.FromResult(!currentUserFeatures.UserFeatures.CanAccessProduct(UserProduct.OneSubscriptionTranslator));
}
