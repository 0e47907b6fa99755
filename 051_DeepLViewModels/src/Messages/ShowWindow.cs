namespace DeepL.ViewModels.Messages;

/// <summary>
/// Brings the main window up (e.g. when the app is started again).
/// </summary>
public sealed class ShowWindow
{
}
