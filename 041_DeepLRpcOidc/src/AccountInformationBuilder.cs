/*
 * Converts an account-information response from the PB account protocol into the
 * AccountInformation model used by the OIDC API layer. Create copies the name and email as they
 * are, parses the id, and passes the product and status enums to two private mapping helpers. If
 * the response has no subscription, the account is treated as Free, with Unknown product and
 * status and no upgrades. Any enum value without its own case becomes Free or Unknown instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DeepL.Models.Oidc;
using DeepL.Models.Oidc.Api;
using DeepL.PB.Account;
using SubscriptionStatus = DeepL.Models.Oidc.Api.SubscriptionStatus;

namespace DeepL.Rpc.Oidc;

internal static class AccountInformationBuilder
{
    public static AccountInformation Create(GetAccountInformationResponse accountInformationResponse)
    {
        // A malformed or empty Uuid does not throw: the id becomes Guid.Empty.
        var id = Guid.TryParse(accountInformationResponse.Uuid, out var uuid) ? uuid : Guid.Empty;

        var name = accountInformationResponse.Name;
        var email = accountInformationResponse.Email;
        // Only Premium, Teams and Api keep their own type, and every other protocol value is
        // reported as Free.
        var subscriptionType = accountInformationResponse.Subscription != null
            ? accountInformationResponse.Subscription.SubscriptionType switch
            {
                SubscriptionType.Premium => AccountSubscriptionType.Premium,
                SubscriptionType.Teams => AccountSubscriptionType.Teams,
                SubscriptionType.Api => AccountSubscriptionType.Api,
                _ => AccountSubscriptionType.Free
            }
            : AccountSubscriptionType.Free;
        var currentProduct = accountInformationResponse.Subscription != null
            ? MapProduct(accountInformationResponse.Subscription.Product)
            : AccountProduct.Unknown;
        var subscriptionStatus = accountInformationResponse.Subscription != null
            ? MapSubscriptionStatus(accountInformationResponse.Subscription.Status)
            : SubscriptionStatus.Unknown;
        // Select is deferred, so MapProduct runs for each upgrade only when the sequence is
        // enumerated, not during Create.
        var availableUpgrades = accountInformationResponse.Subscription != null
            ? accountInformationResponse.Subscription.AvailableUpgrades
                .Select(upgrade => MapProduct(upgrade.Product))
            : new List<AccountProduct>();

        return new AccountInformation(id, name, email, subscriptionType, currentProduct, subscriptionStatus, availableUpgrades);
    }

    private static AccountProduct MapProduct(Product product)
    {
        // Each unlimited beta product maps to its non-beta counterpart, and the medium premium LLM
        // beta counts as unlimited API. The character-usage beta products keep their own beta
        // values.
        return product switch
        {
            Product.DeepLTranslatorUnlimitedMonthlyBilling => AccountProduct.DeepLTranslatorUnlimitedMonthlyBilling,
            Product.DeepLWriteUnlimitedMonthlyBilling => AccountProduct.DeepLWriteUnlimitedMonthlyBilling,
            Product.DeepLApiUnlimitedMonthlyBilling => AccountProduct.DeepLApiUnlimitedMonthlyBilling,
            Product.DeepLImageUnlimitedMonthlyBilling => AccountProduct.DeepLImageUnlimitedMonthlyBilling,
            Product.DeepLApiCharacterUsageMonthlyBilling => AccountProduct.DeepLApiCharacterUsageMonthlyBilling,
            Product.DeepLApiCharacterUsageAnnualBilling => AccountProduct.DeepLApiCharacterUsageAnnualBilling,
            Product.DeepLApiCharacterUsageMonthlyBillingBeta => AccountProduct.DeepLApiCharacterUsageMonthlyBillingBeta,
            Product.DeepLApiCharacterUsageAnnualBillingBeta => AccountProduct.DeepLApiCharacterUsageAnnualBillingBeta,
            Product.DeepLApiUnlimitedMonthlyBillingBeta => AccountProduct.DeepLApiUnlimitedMonthlyBilling,
            Product.DeepLTranslatorUnlimitedMonthlyBillingBeta => AccountProduct.DeepLTranslatorUnlimitedMonthlyBilling,
            Product.DeepLWriteUnlimitedMonthlyBillingBeta => AccountProduct.DeepLWriteUnlimitedMonthlyBilling,
            Product.DeepLImageUnlimitedMonthlyBillingBeta => AccountProduct.DeepLImageUnlimitedMonthlyBilling,
            Product.DeepLApiUnlimitedMediumPremiumLlmMonthlyBillingBeta => AccountProduct.DeepLApiUnlimitedMonthlyBilling,
            _ => AccountProduct.Unknown
        };
    }

    /// <summary>
    /// The alias on the using directive makes the bare name SubscriptionStatus mean the API model,
    /// so the protocol enum has to be written with its namespace.
    /// </summary>
    private static SubscriptionStatus MapSubscriptionStatus(PB.Account.SubscriptionStatus subscriptionStatus) {
        return subscriptionStatus switch {
            PB.Account.SubscriptionStatus.ActiveTrial => SubscriptionStatus.ActiveTrial,
            PB.Account.SubscriptionStatus.Active => SubscriptionStatus.Active,
            _ => DeepL.Models.Oidc.Api.SubscriptionStatus.Unknown
        };
    }
}
