/*
 * Scenarios for which an excluded-application statistic is recorded; Shortcut is 0, the default.
 */
namespace DeepL.Models.Statistics.Domain;

public enum ExcludedApplicationStatisticForScenario
{
    Shortcut,
    Assistant,
    Active,
    Passive,
}
