/*
 * Shows the main window when the app starts. MainWindowAndDisplayStartWindow exposes the main
 * window and the DisplayStartWindow it receives from its constructor.
 * DisplayStartWindow.ShowAtStart shows the window with statistics publishing switched off. It then
 * applies a minimized, maximized or normal state, hiding the window if the app started minimized.
 * On a first run or a manual first start, it then opens the text-translation onboarding once and
 * records that it was shown.
 */
using DeepL.ViewModels.MainWindow;
using DeepL.ViewModels.Onboarding.Display;
using DeepL.ViewModels.Translator.Browser;
using DeepL.Views.Installer;
using DeepL.Views.Onboarding;
using DeepL.Views.SavedTranslations;
using DeepL.Views.Translator;
using DeepL.Views.TrayIcon;
using DeepL.ViewModels.Account;
using System.Windows;
using DeepL.Utilities.Events;
using DeepL.ViewModels.Messages;
using DeepL.ViewModels.OptionsHandling;

namespace DeepL.Views.MainWindow
{
    class MainWindowAndDisplayStartWindow : IMainWindowAndDisplayStartWindow
    {
        public MainWindowAndDisplayStartWindow(
            MainWindow mainWindow,
            DisplayStartWindow displayStartWindow,
            LoginObserver loginObserver,
            LogoutBrowserReloadWorkaround logoutBrowserReloadWorkaround,
            IAppUpdater appUpdater,
            TrayIcon trayIcon,
            OnboardingWindowManager onboardingWindowManager,
            OnboardingDocTransWindowManager onboardingDocTransWindowManager,
            OnboardingQuickyWindowManager onboardingQuickyWindowManager,
            SavedTranslationsWindowManager savedTranslationsWindowManager,
            LoginViewRequestObserver loginViewRequestObserver)
        {
            this.MainWindow = mainWindow;
            this.DisplayStartWindow = displayStartWindow;
        }

        public MainWindow MainWindow { get; }
        public DisplayStartWindow DisplayStartWindow { get; }
    }

    public class DisplayStartWindow
    {
        private readonly IManageDialogConfiguration manageDialogConfiguration;
        private readonly IManageWindowConfiguration manageWindowConfiguration;
        private readonly IInstaller installer;
        private readonly IDisplayOnboarding displayOnboarding;
        private readonly MainWindow mainWindow;
        private readonly IMainWindowViewModel mainWindowViewModel;
        private readonly IEventPublisher eventPublisher;

        public DisplayStartWindow(
            IManageDialogConfiguration manageDialogConfiguration,
            IManageWindowConfiguration manageWindowConfiguration,
            IInstaller installer,
            IDisplayOnboarding displayOnboarding,
            MainWindow mainWindow,
            IMainWindowViewModel mainWindowViewModel,
            IEventPublisher eventPublisher)
        {
            this.manageDialogConfiguration = manageDialogConfiguration;
            this.manageWindowConfiguration = manageWindowConfiguration;
            this.installer = installer;
            this.displayOnboarding = displayOnboarding;
            this.mainWindow = mainWindow;
            this.mainWindowViewModel = mainWindowViewModel;
            this.eventPublisher = eventPublisher;
        }

        public void ShowAtStart(bool isMinimizedAtStart)
        {
            // The opacity workaround covers the whole sequence, including the onboarding step, and
            // is disposed when the using block ends.
            using (new InitialWindowOpacityWorkaround(mainWindow))
            {
                try
                {
                    // Publishing is disabled while the window is shown and its state applied. The
                    // finally block turns it back on even if Show or the state assignment throws.
                    this.mainWindowViewModel.CanPublishStatistics = false;

                    this.mainWindow.Show();
                    // A minimized start overrides the saved settings. If it is false, a saved
                    // IsMinimized gives Minimized, then a saved IsMaximized gives Maximized, and
                    // otherwise Normal. For example, false with IsMinimized=false and
                    // IsMaximized=true gives Maximized.
                    mainWindow.WindowState = isMinimizedAtStart || this.manageWindowConfiguration.IsMinimized ? WindowState.Minimized : this.manageWindowConfiguration.IsMaximized ? WindowState.Maximized : WindowState.Normal;

                    if (isMinimizedAtStart)
                    {
                        // Starting minimized also hides the window, which has already gone through
                        // Show once above.
                        this.mainWindow.Visibility = Visibility.Hidden;
                    }
                }
                finally
                {
                    this.mainWindowViewModel.CanPublishStatistics = true;
                }

                //Show onboarding if not shown
                if (this.installer.IsFirstRun || this.manageDialogConfiguration.IsManualFirstStart)
                {
                    if (!this.manageDialogConfiguration.HasOnboardingScreenBeendShownAtStart)
                    {
                        eventPublisher.Publish(new ShowWindow());
                        this.displayOnboarding.Display(OnboardingPage.TextTranslation);
                        this.manageDialogConfiguration.IsManualFirstStart = false;
                        this.manageDialogConfiguration.HasOnboardingScreenBeendShownAtStart = true;
                    }
                }
            }
        }
    }
}
