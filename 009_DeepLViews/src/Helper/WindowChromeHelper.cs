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
        private const int WM_NCHITTEST = 0x0084;

        /// <summary>
        /// Hit tests that come with a malformed position (e.g. from a touch driver) make WPF's chrome
        /// throw; they are answered as handled with no hit.
        /// </summary>
        public static void CheckWmNChitTest(int msg, IntPtr lParam, ref bool handled)
        {
            if (msg != WM_NCHITTEST)
            {
                return;
            }

            try
            {
                _ = checked((int)lParam.ToInt64());
            }
            catch (OverflowException)
            {
                handled = true;
            }
        }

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
