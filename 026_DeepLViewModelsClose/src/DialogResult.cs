namespace DeepL.ViewModels.Close;

/// <summary>
/// Represents the end result of interacting with a dialog.
/// </summary>
public enum DialogResult
{
    /// <summary>
    /// Cancel is the first member, so it is the default value of an unset or zero-initialized
    /// result.
    /// </summary>
    Cancel,
    No,
    Yes,
}
