using DeepL.Models.ABExperimentation;

namespace DeepL.Models.Statistics.Enricher;

/// <summary>
/// Adds the A/B experiments of the app, with the variants the app uses, to each statistic.
/// </summary>
public class ExperimentsEnricher : IStatisticEnricher
{
    private readonly IAbManageExperiments manageExperiments;

    public ExperimentsEnricher(IAbManageExperiments manageExperiments)
    {
        this.manageExperiments = manageExperiments;
    }

    public void Enrich(Statistic statistic)
    {
        statistic.ActiveExperiments = manageExperiments.ExperimentsInApp;
    }
}
