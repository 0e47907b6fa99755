using System.Windows.Controls;

namespace DeepL.Views.MainWindow;

/// <summary>
/// The account bar of the title bar: login and logout are on the menu bar control (BurgerMenuControl)
/// in this version, so it is a blank placeholder.
/// </summary>
public sealed class AccountBarControl : UserControl
{
}
