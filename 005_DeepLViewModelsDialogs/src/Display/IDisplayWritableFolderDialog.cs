namespace DeepL.ViewModels.Dialogs.Display;

/// <summary>
/// Asks for a folder the program can write to.
/// </summary>
public interface IDisplayWritableFolderDialog
{
    /// <summary>
    /// Whether the first dialog already tells of a folder that cannot be written to. No and Yes are
    /// the older names of the same two values.
    /// </summary>
    enum AskFirst
    {
        AskInitially,
        AskKnowingWriteProblem,
        No = AskInitially,
        Yes = AskKnowingWriteProblem,
    }

    /// <summary>
    /// Returns the chosen writable folder, or an empty string when cancelled.
    /// </summary>
    string Show(AskFirst askFirst, string? startDirectory = null);
}
