/*
 * Creates a new folder dialog on each call.
 */
using DeepL.ViewModels.Dialogs.Display;

namespace DeepL.Views.Dialogs;

internal class FolderDialogFactory : IFolderDialogFactory
{
    public IFolderDialog Create() => new FolderDialog();
}
