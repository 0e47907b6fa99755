using System.Windows;

namespace DeepL.Views.Helper;

/// <summary>
/// The app's window that is active now, or null when another application is.
/// </summary>
public interface ICurrentActiveWindow
{
    Window? GetCurrentActiveWindow();
}
