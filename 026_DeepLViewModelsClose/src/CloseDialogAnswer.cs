/*
 * Close dialog outcomes: cancel, quit, or keep running in background.
 */
namespace DeepL.ViewModels.Close;

public enum CloseDialogAnswer
{
    Cancel,
    Quit,
    RunInBackground
}
