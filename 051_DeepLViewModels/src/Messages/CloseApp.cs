namespace DeepL.ViewModels.Messages;

/// <summary>
/// Asks the running app to close (the removal sends it over IPC).
/// </summary>
public sealed class CloseApp
{
}
