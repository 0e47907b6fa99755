/*
 * Opens the new-update window as a modal dialog. Show builds a fresh view model from one factory,
 * hands it to a second factory that builds the window, makes the currently active window its
 * owner, then blocks until the dialog closes. Each call creates a new view model and window.
 */
using System;
using DeepL.ViewModels.MainWindow;
using DeepL.ViewModels.MainWindow.Display;
using DeepL.Views.Helper;

namespace DeepL.Views.MainWindow
{
    class DisplayNewUpdateAvailableWindow : IDisplayNewUpdateAvailableWindow
    {
        private readonly Func<INewUpdateAvailableViewModel> viewModelFactory;
        private readonly Func<INewUpdateAvailableViewModel, NewUpdateAvailableWindow> windowFactory;
        private readonly ICurrentActiveWindow currentActiveWindow;

        public DisplayNewUpdateAvailableWindow(
            Func<INewUpdateAvailableViewModel> viewModelFactory,
            Func<INewUpdateAvailableViewModel, NewUpdateAvailableWindow> windowFactory,
            ICurrentActiveWindow currentActiveWindow)
        {
            this.windowFactory = windowFactory;
            this.viewModelFactory = viewModelFactory;
            this.currentActiveWindow = currentActiveWindow;
        }

        public void Show() 
        {
            var viewModel = viewModelFactory();
            var window = windowFactory(viewModel);
            // The owner has to be set before ShowDialog, because that call blocks until the dialog
            // closes.
            window.Owner = currentActiveWindow.GetCurrentActiveWindow();
            window.ShowDialog();
        }
    }
}
