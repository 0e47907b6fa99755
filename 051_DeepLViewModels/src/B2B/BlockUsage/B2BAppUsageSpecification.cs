/*
 * Registers the free-usage block setting with the app configuration at construction, then answers
 * each IsAllowed check. Use is allowed when the setting is off or the user's features include at
 * least one pro product; otherwise the check publishes a block-wall statistic naming the account
 * kind, shows the block view and returns false.
 */
using DeepL.Models.Account;
using DeepL.Models.Configuration;
using DeepL.Models.Oidc.Api;
using DeepL.Models.Statistics.Domain;
using DeepL.Utilities.DI;
using DeepL.Utilities.Events;

namespace DeepL.ViewModels.B2B.BlockUsage;

/// <summary>
/// An administrator blocks the free use with the app configuration setting "free.app.usage.blocked"; a user without a
/// paid product then meets the block wall.
/// </summary>
internal sealed class B2BAppUsageSpecification : IB2BAppUsageSpecification, IContainerInstance
{
    internal const string FreeUsageBlockedConfigKey = "free.app.usage.blocked";

    private readonly IAppConfiguration appConfiguration;
    private readonly ILoginFacade loginFacade;
    private readonly ICurrentUserFeatures currentUserFeatures;
    private readonly IDisplayBlockUsageView displayBlockUsageView;
    private readonly IEventPublisher eventPublisher;

    public B2BAppUsageSpecification(
        IAppConfigurationRegistry appConfigurationRegistry,
        IAppConfiguration appConfiguration,
        ILoginFacade loginFacade,
        ICurrentUserFeatures currentUserFeatures,
        IDisplayBlockUsageView displayBlockUsageView,
        IEventPublisher eventPublisher)
    {
        this.appConfiguration = appConfiguration;
        this.loginFacade = loginFacade;
        this.currentUserFeatures = currentUserFeatures;
        this.displayBlockUsageView = displayBlockUsageView;
        this.eventPublisher = eventPublisher;
        // Registered with the default false and as not roaming, so without a configured value
        // nothing is blocked.
        appConfigurationRegistry.RegisterAppConfigurationSetting(FreeUsageBlockedConfigKey, false, isRoamingSetting: false);
    }

    public bool IsAllowed()
    {
        // The conditions short-circuit: with the block off, the user's features are not checked at
        // all.
        if (!appConfiguration.GetValueOrDefault(FreeUsageBlockedConfigKey, false)
            || currentUserFeatures.UserFeatures.UsesAtLeastOneProProduct())
        {
            return true;
        }

        // The statistic is published before the view is shown; a logged-in user counts as a free
        // account, anyone else as anonymous.
        eventPublisher.Publish(new B2BBlockUsageWallStatistic(loginFacade.CurrentUser.IsLoggedIn
            ? B2BBlockUsageWallStatistic.Action.BlockUsageDisplayedForFreeAccount
            : B2BBlockUsageWallStatistic.Action.BlockUsageDisplayedForAnonymousAccount));
        displayBlockUsageView.Show();
        return false;
    }
}
