/*
 * Records an excluded application together with its title and whether the active or passive
 * scenario applied. Each enum switch falls back to Unset for values it doesn't list.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class ExcludedApplicationStatisticMapper : IStatisticMapper<ExcludedApplicationStatistic>
{
    /// <inheritdoc />
    public void Apply(ExcludedApplicationStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        // The event ID comes from Kind, while the Scenario field comes from a separate property.
        // Each is mapped on its own, and nothing here checks that they agree.
        statisticToSend.EventId = statisticToMap.Kind switch
        {
            ExcludedApplicationStatisticKind.ScenarioActive => EventID.ExcludedApplicationOpenedScenarioActive,
            ExcludedApplicationStatisticKind.ScenarioPassive => EventID.ExcludedApplicationOpenedScenarioPassive,
            _ => EventID.Unset,
        };

        statisticToSend.ExcludedApplicationData = new ExcludedApplicationData
        {
            ApplicationTitle = statisticToMap.ExcludedApplication,
            Scenario = statisticToMap.Scenario switch
            {
                ExcludedApplicationStatisticForScenario.Active => ExcludedApplicationScenario.Active,
                ExcludedApplicationStatisticForScenario.Passive => ExcludedApplicationScenario.Passive,
                _ => ExcludedApplicationScenario.Unset,
            },
        };
    }
}
