using System.Windows.Controls.Primitives;

namespace DeepL.Views.Ui.Controls;

/// <summary>
/// A popup its owner opens and moves the keyboard focus into, so its content is used with the
/// keys.
/// </summary>
public class KeyboardPopup : Popup
{
}
