namespace DeepL.ViewModels.Dialogs.Display;

/// <summary>
/// The answer of a message box; None until a button is chosen.
/// </summary>
public enum MessageBoxAnswer
{
    None,
    Ok,
    Cancel,
}
