using System;
using DeepL.Models.Statistics;
using DeepL.Models.Utm;
using DeepL.Utilities.Url;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// This statistic is raised/set when an external site is opened.
/// </summary>
public class ClickoutStatistic : ViewTrackingStatistic
{
    #region Values and Properties

    /// <summary>
    /// Has no default, so it is null unless it is set at creation.
    /// </summary>
    public string UtmCampaign { get; init; }
    /// <summary>
    /// Defaults to the Windows app medium string; an initializer can override it per event.
    /// </summary>
    public string UtmMedium { get; init; } = DeepL.Models.Utm.UtmMedium.WindowsApp.ToParameterString();

    /// <summary>
    /// Static, so every clickout reports the same source.
    /// </summary>
    public static string UtmSource { get; } = "windows";

    /// <summary>
    /// A fresh Guid is made for each instance unless an initializer supplies one.
    /// </summary>
    public Guid Cid { get; init; } = Guid.NewGuid();

    /// <summary>
    /// The chosen action to open site (if the site will be opened as a result).
    /// </summary>
    public ClickoutType Type { get; }

    /// <summary>
    /// The URL the user just visited.
    /// </summary>
    public IUrl VisitedUrl { get; init; }

    #endregion

    #region Constructor

    /// <summary>
    /// Type is fixed at construction; the URL and UTM values are optional init properties.
    /// </summary>
    public ClickoutStatistic(ClickoutType type, ViewOpenedKind viewOpenedKind) : base(viewOpenedKind)
    {
        Type = type;
    }

    #endregion
    #region Clickout Type Enumeration

    /// <summary>
    /// What action did the user take that led to this URL being opened?
    /// </summary>
    public enum ClickoutType
    {
        ProClickout,
        WriteProClickout,
        ExternalClickout,
        FreeRegistration,
        AccountUpgrade,
        Account,
        Other,
        SignUp,
        AppReinstall,
        AppUpdated,
        AppUpdatedReleaseNotes,
        TranslatorProPlanClicked,
        WritePlanClicked,
        OwningPlan = TranslatorProPlanClicked,
        TextContextMenuTopBanner = WritePlanClicked,
    }

    #endregion
}
