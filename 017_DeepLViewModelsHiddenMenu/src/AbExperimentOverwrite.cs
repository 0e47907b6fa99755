/*
 * Lists the variant a user can force on an experiment, or none.
 */
using DeepL.Models.ABExperimentation;
using DeepL.Utilities.ABExperimentation;

namespace DeepL.ViewModels.HiddenMenu
{
    public enum AbExperimentOverwrite
    {
        NotOverwritten,
        A,
        B,
    }
}
