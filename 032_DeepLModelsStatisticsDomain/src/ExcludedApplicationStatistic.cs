/*
 * Records an event about an excluded application: its name, the event kind and the scenario. Both
 * constructors set the same three values and differ only in the view kind passed to the base.
 */
using DeepL.Models.Statistics;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// Contains the statistic that a particular application (excluded from assistant or insert) was started or used for insert
/// </summary>
public sealed class ExcludedApplicationStatistic : ViewTrackingStatistic
{
    public string ExcludedApplication { get; }
    public ExcludedApplicationStatisticKind Kind { get; }
    public ExcludedApplicationStatisticForScenario Scenario { get; }

    /// <summary>
    /// Uses Settings as the view kind when the caller gives none.
    /// </summary>
    public ExcludedApplicationStatistic(string excludedApplication, ExcludedApplicationStatisticKind kind,
        ExcludedApplicationStatisticForScenario scenario) : base(ViewOpenedKind.Settings)
    {
        ExcludedApplication = excludedApplication;
        Kind = kind;
        Scenario = scenario;
    }

    /// <summary>
    /// Lets the caller name the view in which the event happened.
    /// </summary>
    public ExcludedApplicationStatistic(string excludedApplication, ExcludedApplicationStatisticKind kind,
        ExcludedApplicationStatisticForScenario scenario, ViewOpenedKind viewOpenedKind) : base(viewOpenedKind)
    {
        ExcludedApplication = excludedApplication;
        Kind = kind;
        Scenario = scenario;
    }
}
