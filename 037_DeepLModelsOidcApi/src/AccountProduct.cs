namespace DeepL.Models.Oidc.Api;

public enum AccountProduct
{
    /// <summary>
    /// Zero value, so defaulted fields read as Unspecified; reordering renumbers members.
    /// </summary>
    Unspecified,
    ProStarter,
    ProStarterTeam,
    ProAdvanced,
    ProAdvancedTeam,
    ProUltimate,
    ProUltimateTeam,
    ProApi,
    FreeApi,
    /// <summary>
    /// Members below were added for callers of other versions; new members go at the end.
    /// </summary>
    Unknown,
    Starter,
    Pro,
    Ultimate,
    Academic,
    UsageBased,
    VisionStarter,
    VisionAdvanced,
    VisionUltimate,
    ApiStarter,
    ApiAdvanced,
    ApiUltimate,
    ProAccountUltimateAnnual,
    ProAccountUltimateBiennial,
    DeepLTranslatorUnlimitedMonthlyBilling,
    DeepLWriteUnlimitedMonthlyBilling,
    DeepLApiUnlimitedMonthlyBilling,
    DeepLImageUnlimitedMonthlyBilling,
    DeepLApiCharacterUsageMonthlyBilling,
    DeepLApiCharacterUsageAnnualBilling,
    DeepLApiCharacterUsageMonthlyBillingBeta,
    DeepLApiCharacterUsageAnnualBillingBeta
}
