/*
 * Hidden-menu entry that shows the update notification for a fixed version string with automatic
 * update clicking enabled, with the action built once in the constructor.
 */
using DeepL.ViewModels.MainWindow.Display;

namespace DeepL.ViewModels.HiddenMenu;

internal class ShowUpdateNotificationDialogAction : IShowDialogAction
{
    public string Caption => "Update notification";

    public System.Action Action { get; }

    public ShowUpdateNotificationDialogAction(IDisplayUpdateNotification displayUpdateNotification)
    {
        Action = () => displayUpdateNotification.ShowUpdateNotification("9.9.9.9999", autoClickUpdate: true);
    }
}
