/*
 * Shows a folder picker again and again until the user chooses a writable folder or cancels. The
 * accepted folder is saved as DocTransLastSelectedFolder for next time. The prompt text starts as
 * askFirst asks, then switches to the error text once a non-writable folder has been picked, and
 * each retry opens in the folder picked last.
 */
using DeepL.Models.OptionsHandling;
using DeepL.Utilities.FileSystem;
using DeepL.ViewModels.Dialogs.Display;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.Dialogs;

internal class DisplayWritableFolderDialog(IInstancePreferencesHandling instancePreferencesHandling,
  IFolderDialogFactory folderDialogFactory,
  ICurrentTextsViewModel currentTextsViewModel,
  IFileSystem fileSystem)
  : IDisplayWritableFolderDialog
{
  private readonly IInstancePreferencesHandling instancePreferencesHandling = instancePreferencesHandling;
  private readonly IFolderDialogFactory folderDialogFactory = folderDialogFactory;
  private readonly ICurrentTextsViewModel currentTextsViewModel = currentTextsViewModel;
  private readonly IFileSystem fileSystem = fileSystem;

  public string Show(IDisplayWritableFolderDialog.AskFirst askFirst, string? startDirectory = null)
  {
    // An explicit start directory takes priority over the remembered one.
    var directory = startDirectory ?? instancePreferencesHandling.DocTransLastSelectedFolder;
    var firstAskMessage = askFirst;

    do
    {
      directory = folderDialogFactory.Create().Show(firstAskMessage is IDisplayWritableFolderDialog.AskFirst.AskInitially
        ? currentTextsViewModel.CurrentTexts.doctrans_select_target_folder
        : currentTextsViewModel.CurrentTexts.doctrans_select_target_folder_error,
        directory);

      // Cancelling returns an empty string and leaves the stored preference unchanged.
      if (string.IsNullOrEmpty(directory))
        return string.Empty;

      // Once the error prompt is chosen, every later iteration keeps it.
      if (!fileSystem.IsDirectoryWritable(directory))
        firstAskMessage = IDisplayWritableFolderDialog.AskFirst.AskKnowingWriteProblem;
    }
    while (!fileSystem.IsDirectoryWritable(directory));

    instancePreferencesHandling.DocTransLastSelectedFolder = directory;
    return directory;
  }
}
