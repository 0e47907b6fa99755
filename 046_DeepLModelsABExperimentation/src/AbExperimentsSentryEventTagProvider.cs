/*
 * Turns the app's experiments into Sentry event tags, keyed "xp-<name>" with values like
 * "variant:B, breakout:0". The dictionary is built once at construction and returned unchanged for
 * every event, so later variant changes don't show up in the tags.
 */
using System.Collections.Generic;
using System.Linq;
using DeepL.Utilities.Sentry.Logging;

namespace DeepL.Models.ABExperimentation;

internal sealed class AbExperimentsSentryEventTagProvider : ISentryEventTagProvider
{
    public AbExperimentsSentryEventTagProvider(IAbManageExperiments manageExperiments)
        => experimentDictionary = manageExperiments.ExperimentsInApp.ToDictionary(
            keySelector: experiment => $"xp-{experiment.Name}", //N.B. Experiment names in Sentry need to be in a special format.
            elementSelector: experiment => $"variant:{experiment.Variant}, breakout:{experiment.Breakout}"
        );

    private readonly IDictionary<string, string> experimentDictionary;

    public IDictionary<string, string> GetTagsForSentryEvent() => experimentDictionary;
}
