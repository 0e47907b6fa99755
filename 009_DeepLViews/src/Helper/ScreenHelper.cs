using System.Windows;

namespace DeepL.Views.Helper
{
    /// <summary>
    /// Keeps windows on the virtual screen (all monitors), e.g. after a monitor was removed.
    /// </summary>
    internal static class ScreenHelper
    {
        private static Rect VirtualScreen => new(SystemParameters.VirtualScreenLeft, SystemParameters.VirtualScreenTop,
                                                 SystemParameters.VirtualScreenWidth, SystemParameters.VirtualScreenHeight);

        /// <summary>
        /// The saved geometry; a size that is not a number (never saved) counts as zero.
        /// </summary>
        public static Rect RestoredGeometry(double left, double top, double width, double height) =>
            new(Valid(left), Valid(top), Math.Max(0, Valid(width)), Math.Max(0, Valid(height)));

        /// <summary>
        /// At least the minimum size, at most the screen's, moved so the whole rectangle is on the screen.
        /// </summary>
        public static Rect ClampOntoVirtualScreen(Rect rect, Size minSize)
        {
            var screen = VirtualScreen;
            var width = Math.Min(Math.Max(rect.Width, minSize.Width), screen.Width);
            var height = Math.Min(Math.Max(rect.Height, minSize.Height), screen.Height);
            var left = Math.Min(Math.Max(rect.X, screen.Left), screen.Right - width);
            var top = Math.Min(Math.Max(rect.Y, screen.Top), screen.Bottom - height);
            return new Rect(left, top, width, height);
        }

        public static void ShiftWindowOntoVirtualScreen(Window window)
        {
            if (window.WindowState != WindowState.Normal)
            {
                return;
            }

            var clamped = ClampOntoVirtualScreen(new Rect(window.Left, window.Top, window.ActualWidth, window.ActualHeight),
                                                 new Size(window.MinWidth, window.MinHeight));
            window.Left = clamped.X;
            window.Top = clamped.Y;
        }

        private static double Valid(double value) => double.IsNaN(value) || double.IsInfinity(value) ? 0 : value;
    }
}
