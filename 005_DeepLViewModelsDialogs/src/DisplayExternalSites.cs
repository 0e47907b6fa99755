/*
 * Opens web pages in the external browser through the process helper and reports each visit as a
 * ClickoutStatistic event. Public Show* overloads fill in ViewOpenedKind.Unspecified or turn a
 * UtmCampaign into its parameter string, then hand off to private helpers. Every web page except
 * the Windows settings page is opened through ShowUrl, which launches the browser and publishes a
 * statistic of type Other. Campaign-tagged pages also append a click-out query that carries the
 * campaign, the product medium and the statistic's Cid, and they publish a second, typed
 * statistic. Arbitrary targets go through TryCreateNormalizedUri and the host whitelist unless the
 * caller opts out of the whitelist.
 */
using System;
using DeepL.Models.OptionsHandling.Enums;
using DeepL.Models.Routing;
using DeepL.Models.Statistics.Domain;
using DeepL.Models.Utm;
using DeepL.Utilities.DI;
using DeepL.Utilities.Events;
using DeepL.Utilities.FileSystem;
using DeepL.Utilities.Process;
using DeepL.Utilities.Url;
using DeepL.ViewModels.Dialogs.Display;
using UrlHttpMethod = DeepL.Utilities.Url.HttpMethod;

namespace DeepL.ViewModels.Dialogs;

internal class DisplayExternalSites(
  IRouteConfiguration routeConfiguration,
  IBaseRouteConfiguration baseRouteConfiguration,
  IProcessHelper processHelper,
  IEventPublisher eventPublisher)
  : IDisplayExternalSites, IDisplayExternalSitesForBrowser, IContainerInstance
{
  private readonly IRouteConfiguration routeConfiguration = routeConfiguration;
  private readonly IEventPublisher eventPublisher = eventPublisher;
  private readonly IProcessHelper processHelper = processHelper;
  /// <summary>
  /// Base for relative targets in TryCreateNormalizedUri; a target built from it still faces the
  /// whitelist in ShowExternalSite.
  /// </summary>
  private readonly IUrl externalRoot = baseRouteConfiguration.BaseUrl;
  /// <summary>
  /// Built once per instance from the support page plus the static path below. salesUrlQuery is
  /// static, so it is already initialized when this instance initializer runs, even though it is
  /// declared further down.
  /// </summary>
  private readonly IUrl salesUrl = routeConfiguration.SupportPageUrl.AppendSubPath(salesUrlQuery);
  private readonly IUrl supportUrl = routeConfiguration.SupportPageUrl;
  private readonly IUrl passwordForgottenUrl = routeConfiguration.PasswordForgottenPageUrl;
  private readonly IUrl accountUrl = routeConfiguration.AccountPageUrl;
  /// <summary>
  /// Only these hosts and their subdomains pass ShowExternalSite; the fixed pages opened by the
  /// other methods are never checked against it.
  /// </summary>
  private readonly HostWhitelist whitelist = new("deepl.com", "deepl.qualtrics.com");

  private static readonly string salesUrlQuery = "/requests/new?tf_360019860959=document_translation&tf_360018002060=sales";

  public void ShowSupportSite(string relativePath, ViewOpenedKind fromView)
  {
    var url = supportUrl.AppendSubPath(relativePath);
    ShowUrl(url, fromView);
  }

  public void ShowSupportSite(ViewOpenedKind fromView) => ShowUrl(supportUrl, fromView);

  public void ShowSupportSite(string? relativePath)
  {
    // A null path opens the support root instead of appending anything.
    if (relativePath is null)
      ShowSupportSite(ViewOpenedKind.Unspecified);
    else
      ShowSupportSite(relativePath, ViewOpenedKind.Unspecified);
  }

  public void ShowSalesSite(ViewOpenedKind fromView) => ShowUrl(salesUrl, fromView);

  public void ShowSalesSite() => ShowSalesSite(ViewOpenedKind.Unspecified);

  public void ShowTranslatorSettingsPage(ViewOpenedKind fromView)
    => ShowUrl(routeConfiguration.TranslatorSettingsPageUrl, fromView);

  /// <summary>
  /// Calls IProcessHelper.Open directly instead of ShowUrl, so this method publishes no click-out
  /// statistic.
  /// </summary>
  public void ShowWindowsSettingsPage(WindowsSettingsPage page) => processHelper.Open(page.ToWindowsSettingsUrl());

  public void ShowPasswordForgottenPage(ViewOpenedKind fromView) => ShowUrl(passwordForgottenUrl, fromView);

  public void ShowPrivacyPolicySite(ViewOpenedKind fromView) => ShowUrl(routeConfiguration.PrivacyPageUrl, fromView);

  public void ShowPrivacyPolicySite() => ShowPrivacyPolicySite(ViewOpenedKind.Unspecified);

  public void ShowRestrictedTerritoriesSite(ViewOpenedKind fromView) => ShowUrl(routeConfiguration.RestrictedTerritoriesUrl, fromView);

  public void ShowAccountPage(ViewOpenedKind fromView) => ShowUrl(accountUrl, fromView);

  public void ShowAccountPage(string relativePath, ViewOpenedKind fromView)
    => ShowUrl(accountUrl.AppendSubPath(relativePath), fromView);

  public void ShowAccountPage(string? relativePath)
  {
    // Same null handling as ShowSupportSite(string?): null opens the account root.
    if (relativePath is null)
      ShowAccountPage(ViewOpenedKind.Unspecified);
    else
      ShowAccountPage(relativePath, ViewOpenedKind.Unspecified);
  }

  public void ShowAccountPage(UtmCampaign utmCampaign, ViewOpenedKind fromView)
  {
    // The parameter string is computed once and reused for the statistic, the query and ShowUrl,
    // so all three carry the same campaign value.
    var campaignParameter = utmCampaign.ToParameterString();
    var clickoutStatistic = new ClickoutStatistic(ClickoutStatistic.ClickoutType.Account, fromView)
    {
      UtmCampaign = campaignParameter,
    };
    // The statistic is created before the URL because its Cid goes into the query, which ties the
    // browser visit to the event published below.
    var targetUrl = accountUrl.AppendQuery(new ClickOutQuery(campaignParameter, UtmMedium.Product.ToParameterString(), clickoutStatistic.Cid.ToString()));
    this.ShowUrl(targetUrl, fromView, campaignParameter);
    // ShowUrl has already published an Other statistic for this visit, so this call adds a second,
    // Account-typed event after the browser was asked to open.
    eventPublisher.Publish(clickoutStatistic);
  }

  public void ShowProSite(UtmCampaign utmCampaign, ViewOpenedKind fromView)
    => ShowProSite(utmCampaign.ToParameterString(), fromView);

  public void ShowProSiteFromWebView(string utmCampaign, ViewOpenedKind fromView)
    => ShowProSite(utmCampaign, fromView);

  public void ShowProSite(string utmCampaign) => ShowProSite(utmCampaign, ViewOpenedKind.Unspecified);

  private void ShowProSite(string utmCampaign, ViewOpenedKind fromView)
  {
    // The pro page URL is treated as absolute. If it does not parse as an absolute URI, the method
    // returns without opening anything or publishing a statistic.
    var url = this.TryCreateNormalizedUri(routeConfiguration.ProPageUrl.FullPathWithQuery, false);
    if (url is null)
      return;

    var clickoutStatistic = new ClickoutStatistic(ClickoutStatistic.ClickoutType.OwningPlan, fromView)
    {
      UtmCampaign = utmCampaign,
    };
    // Same click-out query as ShowAccountPage, but the statistic is typed OwningPlan.
    url = url.AppendQuery(new ClickOutQuery(utmCampaign, UtmMedium.Product.ToParameterString(), clickoutStatistic.Cid.ToString()));
    this.ShowUrl(url, fromView, utmCampaign);
    eventPublisher.Publish(clickoutStatistic);
  }


  public void ShowWriteProSite(UtmCampaign utmCampaign, ViewOpenedKind fromView)
    => ShowWriteProSite(utmCampaign.ToParameterString(), fromView);

  public void ShowWriteProSiteFromWebView(string utmCampaign, ViewOpenedKind fromView)
    => ShowWriteProSite(utmCampaign, fromView);

  private void ShowWriteProSite(string utmCampaign, ViewOpenedKind fromView)
  {
    var url = this.TryCreateNormalizedUri(routeConfiguration.WriteProPageUrl.FullPathWithQuery, false);
    if (url is null)
      return;

    // The statistic is typed TextContextMenuTopBanner. Otherwise this follows ShowProSite step for
    // step, including the early return when the configured URL is not absolute.
    var clickoutStatistic = new ClickoutStatistic(ClickoutStatistic.ClickoutType.TextContextMenuTopBanner, fromView)
    {
      UtmCampaign = utmCampaign,
    };
    url = url.AppendQuery(new ClickOutQuery(utmCampaign, UtmMedium.Product.ToParameterString(), clickoutStatistic.Cid.ToString()));
    this.ShowUrl(url, fromView, utmCampaign);
    eventPublisher.Publish(clickoutStatistic);
  }

  /// <summary>
  /// All overloads end in the private string version. The IUrl overload passes its full path with
  /// query, which is treated as absolute or relative according to isRelative.
  /// </summary>
  public void ShowExternalSite(string target,
                               ViewOpenedKind fromView,
                               bool isRelative = false,
                               bool ignoreWhitelist = false,
                               UtmCampaign? utmCampaign = null)
    => this.ShowExternalSite(target, fromView, isRelative, ignoreWhitelist, utmCampaign?.ToParameterString());
  
  public void ShowExternalSite(IUrl target,
                               ViewOpenedKind fromView,
                               bool isRelative = false,
                               bool ignoreWhitelist = false,
                               UtmCampaign? utmCampaign = null)
    => this.ShowExternalSite(target.FullPathWithQuery, fromView, isRelative, ignoreWhitelist, utmCampaign);

  /// <summary>
  /// Web view callers cannot bypass the whitelist, because ignoreWhitelist is fixed to false here.
  /// </summary>
  public void ShowExternalSiteFromWebView(string target, ViewOpenedKind fromView, bool isRelative = false, string? utmCampaign = null)
    => ShowExternalSite(target, fromView, isRelative, false, utmCampaign);

  public void ShowExternalSite(string target, bool isRelative, string? utmCampaign = null, bool ignoreWhitelist = false)
    => ShowExternalSite(target, ViewOpenedKind.Unspecified, isRelative, ignoreWhitelist, utmCampaign);

  private void ShowExternalSite(string target,
                                ViewOpenedKind fromView,
                                bool isRelative = false,
                                bool ignoreWhitelist = false,
                                string? utmCampaign = null)
  {
    // Nothing is opened or published if the target cannot be made into a URL, or if its host is
    // not allowed and ignoreWhitelist is false. The caller gets no signal either way.
    var url = this.TryCreateNormalizedUri(target, isRelative);
    if (url is not null && (whitelist.IsAllowed(url) || ignoreWhitelist))
      this.ShowUrl(url, fromView, utmCampaign);

  }

  private void ShowUrl(IUrl url, ViewOpenedKind viewOpenedKind, string? campaign = null)
  {
    // The browser is launched first, and the statistic built from the same url is published
    // afterwards.
    processHelper.OpenExternalWebsite(new Uri(url.FullPathWithQuery));

    var clickoutStatistic = new ClickoutStatistic(ClickoutStatistic.ClickoutType.Other, viewOpenedKind)
    {
      VisitedUrl = url,
      UtmCampaign = campaign,
    };
    eventPublisher.Publish(clickoutStatistic);
  }

  private Url? TryCreateNormalizedUri(string target, bool isRelative)
  {
    if (isRelative)
      return externalRoot.AppendSubPathAndQuery(target);

    if (!Uri.TryCreate(target, UriKind.Absolute, out var result) || !result.IsAbsoluteUri)
      return null;

    return new Url(target, false);
  }

  private sealed class HostWhitelist(params string[] allowedHosts)
  {
    private readonly string[] allowedHosts = allowedHosts;

    public bool IsAllowed(Url url)
    {
      // The full URL is parsed again, and anything that is not an absolute URI is rejected.
      if (!Uri.TryCreate(url.FullPathWithQuery, UriKind.Absolute, out var uri) || !uri.IsAbsoluteUri)
        return false;
      var host = uri.DnsSafeHost;
      foreach (var allowedHost in allowedHosts)
      {
        if (host == allowedHost)
          return true;
        if (host.EndsWith("." + allowedHost))
          return true;
      }
      return false;
    }
  }
}
