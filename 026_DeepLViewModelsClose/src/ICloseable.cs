namespace DeepL.ViewModels.Close;

/// <summary>
/// Represents a view model that can be closed.
/// </summary>
public interface ICloseable
{
    /// <summary>
    /// Contract only; nothing shown says whether closing twice or before display is allowed.
    /// </summary>
    void Close();
}
