using System.Windows;
using DeepL.Utilities.DI;
using Control = System.Windows.Forms.Control;
using Screen = System.Windows.Forms.Screen;

namespace DeepL.Views.Helper;

/// <summary>
/// Reads the pointer in device pixels and converts it to device-independent units by the primary
/// screen's scale.
/// </summary>
internal sealed class MouseHelper : IMouseHelper, IContainerInstance
{
    public void MoveToMousePosition(Window window)
    {
        var scale = SystemParameters.PrimaryScreenWidth / Screen.PrimaryScreen!.Bounds.Width;
        var position = Control.MousePosition;
        window.Left = position.X * scale;
        window.Top = position.Y * scale;
    }
}
