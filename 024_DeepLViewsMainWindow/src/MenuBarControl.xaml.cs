/*
 * Handles the menu popup and the logout popup of the menu bar. For each open button, a preview
 * mouse-down handler records whether its popup was already open. The click handler that follows
 * opens the popup only if it was not, then stores the popup's current state. Both popups use
 * custom placement that aligns them to the right edge of their target.
 */
using System.Windows;
using DeepL.Utilities.Extensions;
using static DeepL.Views.Helper.PopupPlacementHelper;

namespace DeepL.Views.MainWindow
{
    public partial class MenuBarControl
    {
        bool wasMenuOpen;
        bool wasLogoutPopupOpen;

        public MenuBarControl(MenuBarControlDataContext dataContext)
        {
            DataContext = dataContext;
            InitializeComponent();
            this.wasMenuOpen = false;
            this.wasLogoutPopupOpen = false;
            this.LogoutPopup.CustomPopupPlacementCallback = AlignPopupTopRightToTargetBottomRight;
            this.MenuPopup.CustomPopupPlacementCallback = (popupSize, targetSize, offset) =>
            {
                var window = Window.GetWindow(this);
                var popupShadowWorkaround = window is not null && window.WindowState == WindowState.Maximized ? -20 : -30;
                // The x offset is -20 in a maximized window and -30 otherwise, including when no
                // window is found. For example, a 200-wide popup on a 40x30 target in a normal
                // window is placed at (-200+40-30, 30) = (-190, 30).
                return new Point(-popupSize.Width + targetSize.Width + popupShadowWorkaround, targetSize.Height).ToPlacement().ToSingletonArray();
            };
        }

        void CloseLogoutClick(object sender, RoutedEventArgs e)
        {
            this.LogoutPopup.IsOpen = false;
        }

        void ClosePopupOnClick(object sender, RoutedEventArgs e)
        {
            this.MenuPopup.IsOpen = false;
        }

        void OpenLoginClick(object sender, RoutedEventArgs e)
        {
            this.MenuPopup.IsOpen = false;
        }

        void OpenLogoutClick(object sender, RoutedEventArgs e)
        {
            if (!this.wasLogoutPopupOpen)
            {
                this.MenuPopup.IsOpen = false;
                // The popup anchors to the logout button when its grid is visible, and to the
                // badge otherwise.
                this.LogoutPopup.PlacementTarget = this.OpenLogoutGrid.Visibility == Visibility.Visible ? this.OpenLogoutButton : this.Badge;
                this.LogoutPopup.IsOpen = true;
            }
            this.wasLogoutPopupOpen = this.LogoutPopup.IsOpen;
        }

        void OpenLogoutButtonPreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.wasLogoutPopupOpen = this.LogoutPopup.IsOpen;
        }

        void OpenMenuClick(object sender, RoutedEventArgs e)
        {
            if (!this.wasMenuOpen)
            {
                this.MenuPopup.IsOpen = true;
            }
            this.wasMenuOpen = this.MenuPopup.IsOpen;
        }

        void OpenMenuButtonPreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            wasMenuOpen = MenuPopup.IsOpen;
        }
    }
}
