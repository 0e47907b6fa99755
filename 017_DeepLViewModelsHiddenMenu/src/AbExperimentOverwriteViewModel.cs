/*
 * Exposes one named A/B experiment to the hidden menu so its variant can be forced or cleared. The
 * Overwrite property reads and writes the overwrite container keyed by Name. ChoiceAndReason and
 * Choice ask the flag system afresh on each read and report whatever it decides. The Id, Name and
 * Flexibility values are fixed when the object is built.
 */
using DeepL.Models.ABExperimentation;
using DeepL.Utilities.ABExperimentation;
using DeepL.ViewModels.Helper;

namespace DeepL.ViewModels.HiddenMenu;

internal class AbExperimentOverwriteViewModel
    : ViewModelBase
    , IAbExperimentOverwriteViewModel
{
    private readonly IAbFlagSystemOverwriteContainer flagSystemOverwriteContainer;
    private readonly IAbFlagSystem flagSystem;

    public int Id { get; }

    public string Name { get; }

    /// <summary>
    /// Current experiment overwrite, retrieved from the overwrite container.
    /// </summary>
    public AbExperimentOverwrite Overwrite
    {
        // Anything other than VariantA or VariantB from the container maps to NotOverwritten.
        get => flagSystemOverwriteContainer.TryGetOverwriteVariantFor(Name) switch
        {
            AbVariant.VariantA => AbExperimentOverwrite.A,
            AbVariant.VariantB => AbExperimentOverwrite.B,
            _ => AbExperimentOverwrite.NotOverwritten
        };
        set
        {
            switch (value)
            {
                case AbExperimentOverwrite.A:
                case AbExperimentOverwrite.B:
                    // Apply Overwrite
                    flagSystemOverwriteContainer.Overwrite(
                        Name,
                        value == AbExperimentOverwrite.B ? AbVariant.VariantB : AbVariant.VariantA
                    );
                    break;

                // NotOverwritten and any undefined enum value clear the overwrite rather than
                // throwing.
                default:
                    // Remove overwrite
                    flagSystemOverwriteContainer.Reset(Name);
                    break;
            }

            // ChoiceAndReason is computed on read, so it is notified too, letting bound views
            // query the flag system again after the change.
            RaisePropertyChanged(nameof(Overwrite));
            RaisePropertyChanged(nameof(ChoiceAndReason));
        }
    }

    /// <summary>
    /// The ultimate choice that the flag system would make.
    /// </summary>
    public string ChoiceAndReason
    {
        get
        {
            var reasonedChoice = flagSystem.ChooseReasonablyAVariantFor(Name);
            return $"{reasonedChoice.Choice} ({reasonedChoice.Reason})";
        }
    }

    /// <summary>
    /// Evaluated on each read; the Overwrite setter raises no change notice for this property.
    /// </summary>
    public AbVariant Choice => flagSystem.ChooseVariantFor(Name);

    public string Flexibility { get; }

    public AbExperimentOverwriteViewModel(
        int id,
        string name,
        IAbFlagSystemOverwriteContainer flagSystemOverwriteContainer,
        IAbFlagSystem flagSystem,
        IAbManageChoosers abManageChoosers
    )
    {
        Id = id;
        Name = name;
        this.flagSystemOverwriteContainer = flagSystemOverwriteContainer;
        this.flagSystem = flagSystem;
        // Captured once at construction: true gives "Dynamic" and false gives "Static". An
        // experiment absent from CurrentFlexibilities gets an empty string.
        Flexibility = abManageChoosers.CurrentFlexibilities.TryGetValue(name, out var isFlexible)
            ? isFlexible ? "Dynamic" : "Static"
            : "";
    }
}
