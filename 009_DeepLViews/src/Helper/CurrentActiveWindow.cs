/*
 * Finds the first active window among the application's windows, or null without an Application or
 * an active window.
 */
using System.Linq;
using System.Windows;
using DeepL.Utilities.DI;

namespace DeepL.Views.Helper;

internal sealed class CurrentActiveWindow : ICurrentActiveWindow, IContainerInstance
{
    public Window? GetCurrentActiveWindow()
        => Application.Current?.Windows.OfType<Window>().FirstOrDefault(window => window.IsActive);
}
