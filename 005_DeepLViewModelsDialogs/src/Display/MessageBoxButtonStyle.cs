namespace DeepL.ViewModels.Dialogs.Display;

/// <summary>
/// Sets only the visual emphasis; the answer a button gives is set separately.
/// </summary>
public enum MessageBoxButtonStyle
{
    Primary,
    Secondary,
}
