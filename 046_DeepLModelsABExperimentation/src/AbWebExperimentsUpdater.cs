/*
 * Pushes the variants of web-type experiments to an IAbWebExperimentSender. Each push runs as a
 * job on the background scheduler. The constructor queues the first push, and UpdateWebExperiments
 * can be called again to queue more. For each experiment, a variant from the overwrite container
 * takes precedence over the original variant from the experiment manager.
 */
using DeepL.Utilities.ABExperimentation;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Scheduling;
using System;
using System.Linq;

namespace DeepL.Models.ABExperimentation;

internal sealed class AbWebExperimentsUpdater : IAbWebExperimentsUpdater, IContainerInstance
{
    private readonly IAbManageExperiments manageExperiments;
    private readonly IAbFlagSystemOverwriteContainer flagSystemOverwriteContainer;
    private readonly IHaveBackgroundScheduler haveBackgroundScheduler;
    private readonly IAbWebExperimentSender abWebExperimentSender;

    public AbWebExperimentsUpdater(
        IAbManageExperiments manageExperiments,
        IHaveBackgroundScheduler haveBackgroundScheduler,
        IAbWebExperimentSender webExperimentSender,
        IAbFlagSystemOverwriteContainer flagSystemOverwriteContainer)
    {
        this.manageExperiments = manageExperiments;
        this.haveBackgroundScheduler = haveBackgroundScheduler;
        this.flagSystemOverwriteContainer = flagSystemOverwriteContainer;
        abWebExperimentSender = webExperimentSender;
        // All fields must be assigned before this call, since the scheduled job reads them.
        UpdateWebExperiments();
    }

    private AbVariant ChooseVariantForWebExperiment(string name)
    {
        // An overwrite, when present, replaces the manager's variant; the manager is not
        // consulted.
        if (flagSystemOverwriteContainer.TryGetOverwriteVariantFor(name) is { } overwriteVariant)
        {
            return overwriteVariant;
        }
        else
        {
            var forcedVariant = manageExperiments.TryGetOriginalVariant(name);
            // No forced variant, should not happen, use variant A to have deterministic code path
            return forcedVariant ?? AbVariant.A;
        }
    }

    public void UpdateWebExperiments()
    {
        haveBackgroundScheduler.BackgroundScheduler.Schedule(() =>
        {
            // ToList runs ChooseVariantForWebExperiment once per experiment inside the job, so
            // variants reflect overwrites at that moment. Each copy keeps Id, Name, Breakout and
            // Type but takes the chosen variant.
            var enumerableExperiments
                = manageExperiments.OriginalExperiments
                    .Where(e => e.Type == AbExperimentType.Web)
                    .Select(e => new AbExperiment(e.Id, e.Name, ChooseVariantForWebExperiment(e.Name), e.Breakout, e.Type))
                    .ToList();

            // With no web experiments, the sender is not called at all.
            if (enumerableExperiments.Any())
            {
                abWebExperimentSender.SendToWeb(enumerableExperiments);
            }
        });
    }
}
