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
    FreeApi
}
