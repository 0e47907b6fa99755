namespace DeepL.ViewModels.Dialogs.Display;

/// <summary>
/// Gives view models a folder picker without constructing a view type.
/// </summary>
public interface IFolderDialogFactory
{
    IFolderDialog Create();
}
