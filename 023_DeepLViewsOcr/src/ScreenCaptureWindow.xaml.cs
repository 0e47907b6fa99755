using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DeepL.Views.Ocr;

/// <summary>
/// A see-through window over all screens in which the user drags the area to capture. The dialog
/// result is true when an area was chosen; SelectedArea is then in screen pixels.
/// </summary>
public partial class ScreenCaptureWindow : Window
{
    private Point? start;

    public ScreenCaptureWindow()
    {
        InitializeComponent();
        Left = SystemParameters.VirtualScreenLeft;
        Top = SystemParameters.VirtualScreenTop;
        Width = SystemParameters.VirtualScreenWidth;
        Height = SystemParameters.VirtualScreenHeight;
    }

    public System.Drawing.Rectangle SelectedArea { get; private set; }

    protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
    {
        start = e.GetPosition(Surface);
        Selection.Visibility = Visibility.Visible;
        UpdateSelection(start.Value);
        CaptureMouse();
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        if (start is not null)
            UpdateSelection(e.GetPosition(Surface));
    }

    protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
    {
        if (start is null)
            return;

        ReleaseMouseCapture();
        var end = e.GetPosition(Surface);
        // Window units are device-independent; the capture needs screen pixels.
        var topLeft = PointToScreen(new Point(Math.Min(start.Value.X, end.X), Math.Min(start.Value.Y, end.Y)));
        var bottomRight = PointToScreen(new Point(Math.Max(start.Value.X, end.X), Math.Max(start.Value.Y, end.Y)));
        SelectedArea = new System.Drawing.Rectangle((int)topLeft.X, (int)topLeft.Y, (int)(bottomRight.X - topLeft.X), (int)(bottomRight.Y - topLeft.Y));
        DialogResult = SelectedArea.Width > 0 && SelectedArea.Height > 0;
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        if (e.Key == Key.Escape)
            DialogResult = false;
    }

    private void UpdateSelection(Point current)
    {
        Canvas.SetLeft(Selection, Math.Min(start!.Value.X, current.X));
        Canvas.SetTop(Selection, Math.Min(start.Value.Y, current.Y));
        Selection.Width = Math.Abs(current.X - start.Value.X);
        Selection.Height = Math.Abs(current.Y - start.Value.Y);
    }
}
