using DeepL.Models.OptionsHandling.Enums;
using DeepL.Models.Statistics.Domain;
using DeepL.Models.Utm;
using DeepL.Utilities.Url;

namespace DeepL.ViewModels.Dialogs.Display;

/// <summary>
/// Opens the maker's pages and other sites in the external browser; every opened page is recorded
/// as a click-out. The forms without a view kind record it as Unspecified.
/// </summary>
public interface IDisplayExternalSites
{
    void ShowSupportSite(string relativePath, ViewOpenedKind fromView);

    void ShowSupportSite(ViewOpenedKind fromView);

    /// <summary>
    /// Unlike the other support-site forms, the path here may be null.
    /// </summary>
    void ShowSupportSite(string? relativePath);

    void ShowSalesSite(ViewOpenedKind fromView);

    void ShowSalesSite();

    void ShowTranslatorSettingsPage(ViewOpenedKind fromView);

    void ShowWindowsSettingsPage(WindowsSettingsPage page);

    void ShowPasswordForgottenPage(ViewOpenedKind fromView);

    void ShowPrivacyPolicySite(ViewOpenedKind fromView);

    void ShowPrivacyPolicySite();

    void ShowRestrictedTerritoriesSite(ViewOpenedKind fromView);

    void ShowAccountPage(ViewOpenedKind fromView);

    void ShowAccountPage(string relativePath, ViewOpenedKind fromView);

    void ShowAccountPage(UtmCampaign utmCampaign, ViewOpenedKind fromView);

    void ShowAccountPage(string? relativePath);

    void ShowProSite(UtmCampaign utmCampaign, ViewOpenedKind fromView);

    /// <summary>
    /// Takes the campaign as a raw string, not a UtmCampaign, and has no view kind.
    /// </summary>
    void ShowProSite(string utmCampaign);

    void ShowWriteProSite(UtmCampaign utmCampaign, ViewOpenedKind fromView);

    /// <summary>
    /// Both of these forms take the optional flags in the same order. Positional callers must keep
    /// isRelative before ignoreWhitelist.
    /// </summary>
    void ShowExternalSite(string target,
                          ViewOpenedKind fromView,
                          bool isRelative = false,
                          bool ignoreWhitelist = false,
                          UtmCampaign? utmCampaign = null);

    void ShowExternalSite(IUrl target,
                          ViewOpenedKind fromView,
                          bool isRelative = false,
                          bool ignoreWhitelist = false,
                          UtmCampaign? utmCampaign = null);

    /// <summary>
    /// Here isRelative has no default and comes second, and the campaign is a plain string placed
    /// before ignoreWhitelist.
    /// </summary>
    void ShowExternalSite(string target, bool isRelative, string? utmCampaign = null, bool ignoreWhitelist = false);
}
