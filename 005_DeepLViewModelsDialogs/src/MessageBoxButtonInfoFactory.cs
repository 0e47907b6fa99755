using DeepL.ViewModels.Dialogs.Display;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.Dialogs;

/// <summary>
/// The usual button sets of a message box, labelled in the current UI language.
/// </summary>
internal class MessageBoxButtonInfoFactory(ICurrentTextsViewModel currentTextsViewModel) : IMessageBoxButtonInfoFactory
{
    private readonly ICurrentTextsViewModel currentTextsViewModel = currentTextsViewModel;

    /// <summary>
    /// Labels are read from the current texts on each call, so lists created after a language
    /// change carry the new labels.
    /// </summary>
    public IReadOnlyList<MessageBoxButtonInfo> CreateOkWithCancel() =>
    [
        new(currentTextsViewModel.CurrentTexts.dialog_ok, MessageBoxButtonStyle.Primary, false, true, MessageBoxAnswer.Ok, "MessageBox_Ok"),
        new(currentTextsViewModel.CurrentTexts.dialog_cancel, MessageBoxButtonStyle.Secondary, true, false, MessageBoxAnswer.Cancel, "MessageBox_Cancel"),
    ];

    /// <summary>
    /// The lone Ok button sets both flags, which the pair splits between Cancel (the first) and Ok
    /// (the second).
    /// </summary>
    public IReadOnlyList<MessageBoxButtonInfo> CreateOk() =>
    [
        new(currentTextsViewModel.CurrentTexts.dialog_ok, MessageBoxButtonStyle.Primary, true, true, MessageBoxAnswer.Ok, "MessageBox_Ok"),
    ];
}
