namespace DeepL.ViewModels.Messages;

/// <summary>
/// The main window's new size.
/// </summary>
public sealed record WindowResized(double Width, double Height);
