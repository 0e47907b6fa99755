using System;
using System.Collections.Generic;
using System.Linq;
using DeepL.Models.ABExperimentation;

namespace DeepL.ViewModels.HiddenMenu;

/// <summary>
/// The hidden menu: the dialogs it can open and the A/B experiments it can overwrite.
/// </summary>
internal sealed class HiddenMenuViewModel(
    IEnumerable<IShowDialogAction> dialogActions,
    IAbManageExperiments manageExperiments,
    Func<int, string, AbExperimentOverwriteViewModel> experimentFactory)
{
    public IReadOnlyList<IShowDialogAction> DialogActions { get; } = dialogActions.ToList();

    public IReadOnlyList<IAbExperimentOverwriteViewModel> Experiments { get; } =
        manageExperiments.ExperimentsInApp.Select(e => experimentFactory(e.Id, e.Name)).ToList<IAbExperimentOverwriteViewModel>();
}
