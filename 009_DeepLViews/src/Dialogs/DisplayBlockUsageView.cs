using DeepL.Utilities.Extensions;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.B2B.BlockUsage;
using DeepL.ViewModels.Dialogs.Display;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.Views.Dialogs;

/// <summary>
/// Tells the user in a message box, on the UI thread (a shortcut is checked on another one), that the
/// organisation blocks the app's use with this account.
/// </summary>
internal class DisplayBlockUsageView(
    IHaveMainScheduler haveMainScheduler,
    IDisplayMessageBox displayMessageBox,
    IMessageBoxButtonInfoFactory messageBoxButtonInfoFactory,
    ICurrentTextsViewModel currentTextsViewModel) : IDisplayBlockUsageView
{
    public void Show() => haveMainScheduler.MainScheduler.Schedule(() => displayMessageBox.ShowDialog(
        currentTextsViewModel.CurrentTexts.deepl,
        currentTextsViewModel.CurrentTexts.blockUsage_text,
        messageBoxButtonInfoFactory.CreateOk()));
}
