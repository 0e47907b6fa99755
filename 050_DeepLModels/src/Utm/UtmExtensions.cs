using System.Linq;

namespace DeepL.Models.Utm;

/// <summary>
/// Writes UTM values as they go into a query: lower case words joined by underscores, e.g.
/// HiddenMenu as "hidden_menu".
/// </summary>
public static class UtmExtensions
{
    public static string ToParameterString(this UtmCampaign campaign) => ToParameterString(campaign.ToString());

    public static string ToParameterString(this UtmMedium medium) => ToParameterString(medium.ToString());

    private static string ToParameterString(string name) =>
        string.Concat(name.Select((c, i) => i > 0 && char.IsUpper(c) ? "_" + char.ToLowerInvariant(c) : char.ToLowerInvariant(c).ToString()));
}
