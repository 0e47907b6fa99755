/*
 * Immutable value holding one A/B experiment's id, name, assigned variant, breakout and type.
 * ToString formats all five for logs, e.g. "AbExperiment 3 (x: B, Breakout: 0, Type: Static)".
 */
using System;
using DeepL.Utilities.ABExperimentation;

namespace DeepL.Models.ABExperimentation;

internal class AbExperiment(int id, string name, AbVariant variant, int breakout, AbExperimentType type)
    : IAbExperiment
{
    public int Id { get; } = id;
    public string Name { get; } = name;
    public AbVariant Variant { get; } = variant;

    public int Breakout { get; } = breakout;

    public AbExperimentType Type { get; } = type;

    public override string ToString() => $"{nameof(AbExperiment)} {Id} ({Name}: {Variant}, Breakout: {Breakout}, Type: {Type})";
}
