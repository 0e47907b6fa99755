using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Media;
using Screen = System.Windows.Forms.Screen;

namespace DeepL.Views.Helper;

public static class WindowExtensions
{
    /// <summary>
    /// Closes the window; a window that is already closing is left as it is.
    /// </summary>
    public static void TryClose(this Window window)
    {
        try
        {
            window.Close();
        }
        catch (InvalidOperationException)
        {
        }
    }

    /// <summary>
    /// Keeps the window below the parent (left edges aligned plus the horizontal spacing, the
    /// parent's bottom plus the vertical spacing) while the parent moves or resizes, until
    /// disposed.
    /// </summary>
    public static IDisposable FollowBelowWindow(this Window window, Window parent, int horizontalSpacing, int verticalSpacing)
    {
        void Follow(object? sender, EventArgs e)
        {
            window.Left = parent.Left + horizontalSpacing;
            window.Top = parent.Top + parent.ActualHeight + verticalSpacing;
        }

        Follow(null, EventArgs.Empty);
        parent.LocationChanged += Follow;
        parent.SizeChanged += Follow;
        return Disposable.Create(() =>
        {
            parent.LocationChanged -= Follow;
            parent.SizeChanged -= Follow;
        });
    }

    /// <summary>
    /// Moves the window into the working area of the screen its top left corner is on.
    /// </summary>
    public static void ShiftWindowOntoNativeScreen(this Window window)
    {
        var target = PresentationSource.FromVisual(window)?.CompositionTarget;
        var toDevice = target?.TransformToDevice ?? Matrix.Identity;
        var fromDevice = target?.TransformFromDevice ?? Matrix.Identity;

        var topLeft = toDevice.Transform(new Point(window.Left, window.Top));
        var area = Screen.FromPoint(new System.Drawing.Point((int)topLeft.X, (int)topLeft.Y)).WorkingArea;
        var areaTopLeft = fromDevice.Transform(new Point(area.Left, area.Top));
        var areaBottomRight = fromDevice.Transform(new Point(area.Right, area.Bottom));

        window.Left = Math.Max(areaTopLeft.X, Math.Min(window.Left, areaBottomRight.X - window.ActualWidth));
        window.Top = Math.Max(areaTopLeft.Y, Math.Min(window.Top, areaBottomRight.Y - window.ActualHeight));
    }
}
