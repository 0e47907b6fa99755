using System.Windows;
using System.Windows.Shell;
using DeepL.Utilities.Logging;

namespace DeepL.Views.Helper
{
    /// <summary>
    /// Takes the glass frame (custom window chrome) off windows when DWM composition fails, so they
    /// draw with the plain frame.
    /// </summary>
    internal static class WindowChromeHelper
    {
        public static void NeutraliseGlassFrames(IEnumerable<Window> windows, ILogger logger)
        {
            foreach (var window in windows)
            {
                try
                {
                    if (WindowChrome.GetWindowChrome(window) is { } chrome)
                    {
                        chrome.GlassFrameThickness = new Thickness(0);
                    }
                }
                catch (Exception exception)
                {
                    logger.Warning(exception, "Could not neutralise the glass frame of window {Window}", window.GetType().Name);
                }
            }
        }
    }
}
