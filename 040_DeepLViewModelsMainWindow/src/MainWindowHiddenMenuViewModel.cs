using DeepL.Utilities.DI;
using DeepL.ViewModels.HiddenMenu.Display;

namespace DeepL.ViewModels.MainWindow
{
    /// <summary>
    /// The window asks on every F9; the menu opens only where the hidden menu is available.
    /// </summary>
    sealed class MainWindowHiddenMenuViewModel : IMainWindowHiddenMenuViewModel, IContainerInstance
    {
        private readonly IHiddenMenuAvailable hiddenMenuAvailable;
        private readonly IDisplayHiddenMenu displayHiddenMenu;

        public MainWindowHiddenMenuViewModel(IHiddenMenuAvailable hiddenMenuAvailable, IDisplayHiddenMenu displayHiddenMenu)
        {
            this.hiddenMenuAvailable = hiddenMenuAvailable;
            this.displayHiddenMenu = displayHiddenMenu;
        }

        public void OpenHiddenMenu()
        {
            if (hiddenMenuAvailable.IsHiddenMenuAvailable)
            {
                displayHiddenMenu.Show();
            }
        }
    }
}
