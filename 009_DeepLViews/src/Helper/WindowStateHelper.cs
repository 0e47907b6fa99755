using System.Windows;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Native;

namespace DeepL.Views.Helper
{
    /// <summary>
    /// After a failed restore of window bounds, sets each open window's state again so WPF and
    /// Windows agree on it.
    /// </summary>
    internal static class WindowStateHelper
    {
        public static void ResyncWindowStates(IEnumerable<Window> windows, INativeMethods nativeMethods, ILogger logger)
        {
            foreach (var window in windows)
            {
                try
                {
                    var state = window.WindowState;
                    window.WindowState = WindowState.Normal;
                    window.WindowState = state;
                }
                catch (Exception exception)
                {
                    logger.Warning(exception, "Could not resync the state of window {Window}", window.GetType().Name);
                }
            }
        }
    }
}
