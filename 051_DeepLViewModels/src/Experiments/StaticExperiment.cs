using System;
using DeepL.Models.ABExperimentation;

namespace DeepL.ViewModels.Experiments;

/// <summary>
/// Asks the experiment's chooser once, on first use, for the implementation of its chosen variant.
/// </summary>
internal sealed class StaticExperiment<T>(IAbStaticExperimentationChooser<T> chooser) : IStaticExperiment<T>
    where T : class
{
    private readonly Lazy<T> value = new(chooser.Create);

    public T Value => value.Value;
}
