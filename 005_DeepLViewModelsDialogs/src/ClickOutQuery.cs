using DeepL.Models.Statistics.Domain;
using DeepL.Utilities.Url;

namespace DeepL.ViewModels.Dialogs;

/// <summary>
/// The query of a click-out: the UTM values and the click-out id, which the published statistic
/// carries too.
/// </summary>
internal sealed class ClickOutQuery : UrlQuery
{
    public ClickOutQuery(string utmCampaign, string utmMedium, string cid)
    {
        AddParameter("utm_source", ClickoutStatistic.UtmSource);
        AddParameter("utm_medium", utmMedium);
        AddParameter("utm_campaign", utmCampaign);
        AddParameter("cid", cid);
    }
}
