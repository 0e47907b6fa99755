namespace DeepL.ViewModels.Close;

/// <summary>
/// Represents a view model that can be displayed as a dialog.
/// </summary>
public interface IDialog : ICloseable
{
    /// <summary>
    /// Inherits Close, so anything displayed through this contract can also be closed.
    /// </summary>
    void Display();
}
