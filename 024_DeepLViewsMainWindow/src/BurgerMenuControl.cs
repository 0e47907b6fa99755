namespace DeepL.Views.MainWindow;

/// <summary>
/// The main window's menu (and login/logout) at the title bar: 024's menu bar control.
/// </summary>
public sealed class BurgerMenuControl : MenuBarControl
{
    public BurgerMenuControl(MenuBarControlDataContext dataContext) : base(dataContext)
    {
    }
}
