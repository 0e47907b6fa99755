using DeepL.Utilities.Extensions;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.Oidc.Display;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.Views.Dialogs;

/// <summary>
/// Tells the user in a message box, on the UI thread, that the subscription is no longer active.
/// </summary>
internal class DisplayInactiveSubscriptionView(
    IHaveMainScheduler haveMainScheduler,
    IDisplayMessageBox displayMessageBox,
    IMessageBoxButtonInfoFactory messageBoxButtonInfoFactory,
    ICurrentTextsViewModel currentTextsViewModel) : IDisplayInactiveSubscriptionView
{
    public void Show() => haveMainScheduler.MainScheduler.Schedule(() => displayMessageBox.ShowDialog(
        currentTextsViewModel.CurrentTexts.deepl,
        currentTextsViewModel.CurrentTexts.inactiveSubscription_text,
        messageBoxButtonInfoFactory.CreateOk()));
}
