using System;
using DeepL.Models.Account;
using DeepL.Models.Oidc.Api;

namespace DeepL.Models.Oidc;

/// <summary>
/// A user signed in with an account, described by the account service's answer. The team status is
/// not part of that answer, so it stays Unknown and callers ask the service that knows it.
/// </summary>
public class AccountUser : IUserWithIdentity
{
    /// <summary>
    /// Characters a paid account may send in one request.
    /// </summary>
    private const int proMaxCharacterCountPerRequest = 10000;

    public AccountUser(AccountInformation accountInformation)
    {
        AccountInformation = accountInformation;
        UserFeatures = CreateUserFeatures(accountInformation);
    }

    public AccountInformation AccountInformation { get; }

    public bool IsLoggedIn => true;
    public bool IsAnonymous => false;
    public bool UsingAnAccount => true;
    public bool IsFreeAccount => AccountInformation.AccountSubscriptionType == AccountSubscriptionType.Free;
    public bool IsProAccount => !IsFreeAccount;
    public Guid? UserId => AccountInformation.UserId;
    public string? OrganisationId => null;
    public AccountProduct AccountProduct => AccountInformation.AccountProduct;
    public TeamStatus TeamStatus => TeamStatus.Unknown;
    public UserFeatures UserFeatures { get; }

    /// <summary>
    /// Free accounts keep the free features; paid ones get Pro (Trial while the subscription is a
    /// trial) for every product, with formality.
    /// </summary>
    private static UserFeatures CreateUserFeatures(AccountInformation accountInformation)
    {
        if (accountInformation.AccountSubscriptionType == AccountSubscriptionType.Free)
        {
            return UserFeatures.OfflineDefault;
        }

        var level = accountInformation.SubscriptionStatus == SubscriptionStatus.ActiveTrial
            ? UserFeaturesServiceLevel.Trial
            : UserFeaturesServiceLevel.Pro;

        return UserFeatures.OfflineDefault with
        {
            Translator = new UserFeaturesTranslator { ServiceLevel = level, MaxCharacterCountPerRequest = proMaxCharacterCountPerRequest },
            Write = new UserFeaturesWrite { ServiceLevel = level, MaxCharactersCountPerRequest = proMaxCharacterCountPerRequest },
            DocumentTranslation = UserFeatures.OfflineDefault.DocumentTranslation with { ServiceLevel = level, CanUseFormality = true }
        };
    }
}
