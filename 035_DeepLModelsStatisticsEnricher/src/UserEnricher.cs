/*
 * Fills the statistic's user section from the current user and their product features: the pro
 * flag, login state, per-product service levels and identifiers. Service levels are translated
 * from the feature enum into the statistic's own enum. Login state is derived from anonymity first
 * and then from product usage.
 */
using DeepL.Models.Oidc.Api;

namespace DeepL.Models.Statistics.Enricher;

public sealed class UserEnricher : IStatisticEnricher
{
    private readonly ICurrentUser currentUser;
    private readonly ICurrentUserFeatures currentUserFeatures;
    public UserEnricher(ICurrentUser currentUser,
        ICurrentUserFeatures currentUserFeatures)
    {
        this.currentUser = currentUser;
        this.currentUserFeatures = currentUserFeatures;
    }
    public void Enrich(Statistic statistic)
    {
        var userInformation = statistic.ClientInformation.UserInformation;
        userInformation.IsProUser = currentUserFeatures.UserFeatures.UsesAtLeastOneProProduct();
        userInformation.State = DetermineState();
        userInformation.TranslatorServiceLevel = Map(currentUserFeatures.UserFeatures.Translator.ServiceLevel);
        userInformation.WriteServiceLevel = Map(currentUserFeatures.UserFeatures.Write.ServiceLevel);
        userInformation.UserId = currentUser.User.UserId;
        // A missing organisation id is stored as an empty string rather than null.
        userInformation.OrganisationId = currentUser.User.OrganisationId ?? string.Empty;
    }

    private static UserInformation.UserServiceLevel Map(UserFeaturesServiceLevel serviceLevel)
    {
        // Unmapped levels fall back to Unknown, just as an explicit Unknown does.
        return serviceLevel switch
        {
            UserFeaturesServiceLevel.Unknown => UserInformation.UserServiceLevel.Unknown,
            UserFeaturesServiceLevel.Free => UserInformation.UserServiceLevel.Free,
            UserFeaturesServiceLevel.Pro => UserInformation.UserServiceLevel.Pro,
            _ => UserInformation.UserServiceLevel.Unknown
        };
    }
    private UserInformation.LoginState DetermineState()
    {
        var state = UserInformation.LoginState.Unknown;
        // Anonymity is checked first, so an anonymous user is Anonymous whatever their features.
        // If neither feature check holds, the state stays Unknown.
        if (currentUser.User.IsAnonymous)
        {
            state = UserInformation.LoginState.Anonymous;
        }
        else if (currentUserFeatures.UserFeatures.UsesOnlyFreeProducts())
        {
            state = UserInformation.LoginState.Free;
        }
        else if (currentUserFeatures.UserFeatures.UsesAtLeastOneProProduct())
        {
            state = UserInformation.LoginState.Pro;
        }
        return state;
    }
}
