using System.Windows;

namespace DeepL.Views.Helper;

public interface IMouseHelper
{
    /// <summary>
    /// Puts the window's top left corner at the mouse pointer.
    /// </summary>
    void MoveToMousePosition(Window window);
}
