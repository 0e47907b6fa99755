using System.Windows;
using System.Windows.Controls;
using DeepL.ViewModels.App;
using DeepL.Views.MainWindow.Overlay;

namespace DeepL.Views.About
{
    /// <summary>
    /// The About page in its plainest form: the app's version and a button back to the tabs.
    /// </summary>
    public sealed class AboutControl : UserControl, IOverlay
    {
        private IOverlayContainer? container;

        public AboutControl(IAppInfoViewModel appInfo)
        {
            var back = new Button { Content = "←", HorizontalAlignment = HorizontalAlignment.Left };
            back.Click += (_, _) => container?.HideOverlay();
            Content = new StackPanel
            {
                Margin = new Thickness(16),
                Children = { back, new TextBlock { Text = $"DeepL {appInfo.Version}", Margin = new Thickness(0, 16, 0, 0) } },
            };
        }

        public void OnShow(IOverlayContainer overlayContainer) => container = overlayContainer;

        public void OnHide(IOverlayContainer overlayContainer) => container = null;
    }
}
