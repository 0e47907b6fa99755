/*
 * Bundles the menu bar view model, the main-window state view model and the current texts view
 * model into one object. MenuBarControl takes it in its constructor and sets it as its
 * DataContext, so its bindings reach all three.
 */
using DeepL.ViewModels.MainWindow;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.Views.MainWindow
{
    public class MenuBarControlDataContext
    {
        public MenuBarControlDataContext(
            MenuBarViewModel menuBarViewModel,
            IMainWindowStateViewModel mainWindowStateViewModel,
            ICurrentTextsViewModel currentTextsViewModel)
        {
            this.MenuBarViewModel = menuBarViewModel;
            this.MainWindowStateViewModel = mainWindowStateViewModel;
            this.CurrentTextsViewModel = currentTextsViewModel;
        }

        public MenuBarViewModel MenuBarViewModel { get; }
        public IMainWindowStateViewModel MainWindowStateViewModel { get; }
        public ICurrentTextsViewModel CurrentTextsViewModel { get; }
    }
}
