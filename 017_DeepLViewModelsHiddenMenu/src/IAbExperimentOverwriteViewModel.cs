/*
 * Contract for one hidden-menu row describing an A/B experiment: its identity, its settable forced
 * variant, the current choice and a flexibility label.
 */
using DeepL.Utilities.ABExperimentation;

namespace DeepL.ViewModels.HiddenMenu
{
    public interface IAbExperimentOverwriteViewModel
    {
        int Id { get; }
        string Name { get; }
        AbExperimentOverwrite Overwrite { get; set; }
        string ChoiceAndReason { get; }

        AbVariant Choice { get; }

        string Flexibility { get; }
    }
}
