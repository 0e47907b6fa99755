using DeepL.Models.Statistics.Domain;

namespace DeepL.ViewModels.Dialogs.Display;

/// <summary>
/// The forms the web page asks for: campaigns arrive as plain strings.
/// </summary>
public interface IDisplayExternalSitesForBrowser
{
    void ShowProSiteFromWebView(string utmCampaign, ViewOpenedKind fromView);

    void ShowWriteProSiteFromWebView(string utmCampaign, ViewOpenedKind fromView);

    void ShowExternalSiteFromWebView(string target, ViewOpenedKind fromView, bool isRelative = false, string? utmCampaign = null);
}
