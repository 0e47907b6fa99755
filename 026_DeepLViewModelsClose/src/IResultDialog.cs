namespace DeepL.ViewModels.Close;

/// <summary>
/// Represents a view model that can be displayed as a dialog, and that has a result that can be evaluated.
/// </summary>
public interface IResultDialog : IDialog
{
    /// <summary>
    /// No value separate from the three members; an unset result reads as Cancel.
    /// </summary>
    DialogResult Result { get; }
}
