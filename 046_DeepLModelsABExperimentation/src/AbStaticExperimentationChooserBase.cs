/*
 * Base for choosers that pick an A or B implementation once and keep it. Create asks the flag
 * system only on its first call and caches the answer in ChosenVariant. The flag system then ranks
 * that cached answer above all other sources.
 */
using DeepL.Utilities.ABExperimentation;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;

namespace DeepL.Models.ABExperimentation;

public abstract class AbStaticExperimentationChooserBase<T>(IAbFlagSystem flagSystem, ILogger logger) : IAbStaticExperimentationChooser<T>
where T : class
{
    public abstract string Name { get; }

    public AbVariant? ChosenVariant { get; private set; }

    public T Create()
    {
        ChosenVariant ??= flagSystem.ChooseVariantFor(Name);

        // An unexpected value is logged and mapped to CreateA, but ChosenVariant keeps that value.
        if (ChosenVariant is not (AbVariant.A or AbVariant.B))
        {
            logger.Error("[{Initiator}] chosen variant was neither A nor B. This is unexpected. Falling back to A.", nameof(AbStaticExperimentationChooserBase<>));
        }

        return ChosenVariant switch
        {
            AbVariant.A => CreateA(),
            AbVariant.B => CreateB(),
            _ => CreateA()
        };
    }

    protected abstract T CreateA();
    protected abstract T CreateB();
}
