/*
 * Changes to the excluded-application list or its scenario; Added is 0, the default.
 */
namespace DeepL.Models.Statistics.Domain;

public enum ExcludedApplicationStatisticKind
{
    Added,
    Removed,
    ScenarioActive,
    ScenarioPassive,
}
