/*
 * Keeps the server-assigned ("original") A/B experiments and the derived list of experiments the
 * app actually uses. Construction loads the persisted list and asks the server for a fresh one,
 * waiting at most the configured timeout. Whatever list is at hand then is saved, applied and
 * logged. Later session changes fetch again but only save the result, while UpdateAsync fetches
 * and applies it at once. Load, save and fetch failures are logged and treated as empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DeepL.Models.App;
using DeepL.Models.Session;
using DeepL.Utilities.ABExperimentation;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;
using NanoByte.Common.Collections;

namespace DeepL.Models.ABExperimentation;

internal sealed class AbManageExperiments : IAbManageExperiments
{
    #region Init

    private readonly IAbExperimentationPersistence experimentationPersistence;
    private readonly IAbExperimentationRpc experimentationRpc;
    private readonly IAppInfo appInfo;
    private readonly ILogger logger;
    private readonly IAbManageChoosers manageChoosers;
    private readonly IAbExperimentFactory experimentFactory;
    private readonly Lazy<IAbFlagSystem> flagSystem;
    private readonly Lazy<IAbFlagSystemOverwriteContainer> flagSystemOverwriteContainer;

    private readonly CompositeDisposable compositeDisposable = new();

    /// <summary>
    /// Computed on first read and then kept. Later overwrites or chooser choices don't change it
    /// until UpdateAsync applies new originals.
    /// </summary>
    public IImmutableList<IAbExperiment> ExperimentsInApp => experimentsInApp ??= DetermineExperimentsInApp();

    private IImmutableList<IAbExperiment>? experimentsInApp;
    private readonly IList<IAbExperiment> originalExperiments = [];

    public IImmutableList<IAbExperiment> OriginalExperiments =>
        //This list should only change its state when explicitly told to do so,
        // there shouldn't be side effects due to the rest of the application working with it while we change it.
        originalExperiments.ToImmutableList();

    public AbManageExperiments(
        IAbManageExperimentsConfiguration configuration,
        IAbExperimentationPersistence experimentationPersistence,
        IAbExperimentationRpc experimentationRpc,
        IAbExperimentFactory experimentFactory,
        IAbManageChoosers manageChoosers,
        ISessionManager sessionManager,
        ILogger logger,
        Lazy<IAbFlagSystem> flagSystem,
        IHaveBackgroundScheduler haveBackgroundScheduler,
        IAppInfo appInfo,
        Lazy<IAbFlagSystemOverwriteContainer> flagSystemOverwriteContainer
    )
    {
        this.experimentationPersistence = experimentationPersistence;
        this.experimentationRpc = experimentationRpc;
        this.logger = logger;
        this.appInfo = appInfo;
        this.flagSystemOverwriteContainer = flagSystemOverwriteContainer;
        this.experimentFactory = experimentFactory;
        this.manageChoosers = manageChoosers;
        this.flagSystem = flagSystem;

        var currentExperiments = LoadSavedExperiments();

        using var cancellationTokenSource = new CancellationTokenSource();
        // The fetch replaces the saved list only when the server returns something. An empty or
        // failed fetch keeps the saved one.
        var fetchTask = Task.Run(async () =>
        {
            var fetchedExperiments = await LoadOriginalExperimentsFromRpcAsync(currentExperiments)
                .ConfigureAwait(continueOnCapturedContext: false);

            if (fetchedExperiments.Any())
            {
                currentExperiments = fetchedExperiments;
            }
        }, cancellationTokenSource.Token);

        // The constructor blocks for at most the timeout, 2 seconds with the default
        // configuration, whether or not the fetch has finished by then.
        Task.WaitAny(fetchTask, Task.Delay(configuration.TimeoutForInitialOriginalExperimentsFetch));
        cancellationTokenSource.Cancel();

        // The local copy fixes the list at this point. A fetch that finishes after the timeout
        // still writes currentExperiments, but that result is never saved or applied.
        var initialExperiments = currentExperiments;
        SaveExperiments(initialExperiments);
        originalExperiments.Clear();
        originalExperiments.AddRange(initialExperiments);
        LogExperimentVariants(initialExperiments);

        // Skip(1) ignores the first emitted session id, so only later session changes trigger a
        // fetch. Those fetches save the new list without applying it, so the running instance
        // keeps its variants. The saved list becomes the starting point of the next construction.
        sessionManager.ObserveSessionId
            .Skip(1)
            .ObserveOn(haveBackgroundScheduler.BackgroundScheduler)
            .SelectMany(async _ =>
            {
                await UpdateImplAsync(applyImmediately: false);
                return Unit.Default;
            })
            .Subscribe()
            .DisposeLaterBy(compositeDisposable);
    }

    #endregion

    /// <summary>
    /// The current originals are sent as the request parameter. An empty result counts as a
    /// failure, so nothing is saved or changed.
    /// </summary>
    private async Task UpdateImplAsync(bool applyImmediately)
    {
        var updatedExperiments = await LoadOriginalExperimentsFromRpcAsync(
                rpcParameter: originalExperiments.ToImmutableList()
            )
            .ConfigureAwait(continueOnCapturedContext: false);

        if (updatedExperiments.Any())
        {
            SaveExperiments(updatedExperiments);
            if (applyImmediately)
            {
                originalExperiments.Clear();
                // Clearing the cache makes the next ExperimentsInApp read rebuild from the new
                // originals.
                experimentsInApp = null; //rebuild later

                originalExperiments.AddRange(updatedExperiments);
            }
        }
    }

    public Task UpdateAsync() => UpdateImplAsync(applyImmediately: true);

    private IImmutableList<IAbExperiment> LoadSavedExperiments()
    {
        try
        {
            return experimentationPersistence.Load();
        }
        catch (Exception exception)
        {
            logger.Error("Exception during loading the A/B-experiments from file system: {Exception}", exception);
            return ImmutableList<IAbExperiment>.Empty;
        }
    }

    private void SaveExperiments(IImmutableList<IAbExperiment> experiments)
    {
        try
        {
            experimentationPersistence.Save(experiments);
        }
        catch (Exception exception)
        {
            logger.Error("Exception during saving the A/B-experiments to file system: {Exception}", exception);
        }
    }

    /// <summary>
    /// Every exception becomes an empty list, which both callers read as "keep what we have".
    /// </summary>
    private async Task<IImmutableList<IAbExperiment>> LoadOriginalExperimentsFromRpcAsync(IImmutableList<IAbExperiment> rpcParameter)
    {
        try
        {
            return await experimentationRpc
                .GetExperimentsAsync(
                    rpcParameter,
                    appInfo.InstanceId
                )
                .ConfigureAwait(continueOnCapturedContext: false);
        }
        catch (Exception exception)
        {
            logger.Warning("Exception during getting the A/B-experiments from server: {Exception}", exception);
            return ImmutableList<IAbExperiment>.Empty;
        }
    }

    /// <summary>
    /// Returns the first experiment with exactly this name, or null when there is none.
    /// AbFlagSystem consults it after choosers and overwrites.
    /// </summary>
    public AbVariant? TryGetOriginalVariant(string name)
        => originalExperiments.FirstOrDefault(e => e.Name == name)?.Variant;

    /// <summary>
    /// Keeps originals that a chooser implements or that have a transformer type, adds overwritten
    /// names missing from them, then rebuilds every entry with the flag system's variant. Example:
    /// a kept original "x" synced as B and overwritten to A, with no chooser choice yet, comes out
    /// with A. An overwrite "y" unknown to the server appears with its overwrite id and breakout 0.
    /// Its type is Static if a chooser implements "y", else TransformerBandit.
    /// </summary>
    private IImmutableList<IAbExperiment> DetermineExperimentsInApp()
    {
        var originalExperimentsInApp = originalExperiments
            .Where(e => manageChoosers.ImplementedNames.Contains(e.Name)
                        || e.Type is AbExperimentType.TransformerBandit or AbExperimentType.TransformerTargetAB)
            .ToList();

        var overwrittenExperimentsNotInApp = flagSystemOverwriteContainer.Value.GetOverwrittenNames()
            .Where(name => originalExperimentsInApp.All(w => !w.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase)))
            .Select(name => new AbExperiment(
                flagSystemOverwriteContainer.Value.TryGetOverwriteIdFor(name),
                name,
                flagSystem.Value.ChooseVariantFor(name),
                breakout: 0,
                type: manageChoosers.ImplementedNames.Contains(name) ? AbExperimentType.Static : AbExperimentType.TransformerBandit)
            )
            .ToList();

        return originalExperimentsInApp
            .Concat(overwrittenExperimentsNotInApp)
            .Select(experiment => experimentFactory.Create(
                experiment.Id,
                experiment.Name,
                flagSystem.Value.ChooseVariantFor(experiment.Name), //Always choose variant from flag system
                experiment.Breakout,
                experiment.Type
            ))
            .ToImmutableList();
    }

    /// <summary>
    /// Writes one info line listing the experiments sorted by name in a JSON-like form, and any
    /// variant but B prints as A. Example: b=B and a=A log {"a": "A", "b": "B"}. Errors only
    /// produce a warning.
    /// </summary>
    private void LogExperimentVariants(IEnumerable<IAbExperiment> experiments)
    {
        try
        {
            var builder = new StringBuilder();
            builder.Append('{');

            var orderedExperiments = experiments.OrderBy(x => x.Name).ToList();

            for (var i = 0; i < orderedExperiments.Count; i++)
            {
                var experiment = orderedExperiments[i];
                //change A/B/defaults to A/B for better log readability
                var variant = experiment.Variant == AbVariant.B ? "B" : "A";
                builder.Append($"\"{experiment.Name}\": \"{variant}\"");

                if (i < orderedExperiments.Count - 1)
                {
                    builder.Append(", ");
                }
            }

            builder.Append('}');

            logger.Info("Experiments: {Experiments}", builder.ToString());
        }
        catch (Exception exception)
        {
            logger.Warning("Could not log experiment variants: {Exception}", exception);
        }
    }

    /// <summary>
    /// Stops reacting to session changes.
    /// </summary>
    public void Dispose() => compositeDisposable.Dispose();
}
