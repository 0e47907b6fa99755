/*
 * Backs the main window's menu bar. Most commands publish a MenuBarClickStatistic tagged with the
 * selected tab, then open a page, dialog or external site. The visibility flags are read from the
 * injected dna objects and the dialog configuration. Three subscriptions are made in the
 * constructor and are tied to the passed CompositeDisposable. They open the saved-translations
 * onboarding balloon on the first save, recompute the upgrade menu item when the user changes, and
 * refresh the banner text when the localized texts change.
 */
namespace DeepL.ViewModels.MainWindow
{
    using System;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;
    using System.Windows.Input;
    using DeepL.Models.Account;
    using DeepL.Models.Oidc.Api;
    using DeepL.Models.Messages.SavedTranslations;
    using DeepL.Models.OptionsHandling;
    using DeepL.Models.Statistics.Domain;
    using DeepL.ViewModels.Account;
    using DeepL.ViewModels.Account.Display;
    using DeepL.ViewModels.Close;
    using DeepL.ViewModels.Dialogs.Display;
    using DeepL.ViewModels.Experiments;
    using DeepL.ViewModels.Feedback.Display;
    using DeepL.ViewModels.Helper;
    using DeepL.ViewModels.HiddenMenu.Display;
    using DeepL.ViewModels.MainWindow.Display;
    using DeepL.ViewModels.SavedTranslations.Display;
    using DeepL.ViewModels.WhatsNew.Display;
    using DeepL.Utilities.Events;
    using DeepL.Utilities.Extensions;
    using DeepL.Utilities.Scheduling;
    using MrMeeseeks.ResXToViewModelGenerator;

    public sealed class MenuBarViewModel : ViewModelBase
    {
        /// <summary>
        /// These three CTA values are passed to ShowProSite, so the title-bar button, the upgrade
        /// menu item and the login-mask link each open the Pro site with their own value.
        /// </summary>
        private static readonly string upgradeToProCta = "titlebar";

        private static readonly string upgradeMenuItemCta = "burger-upgrade";

        private static readonly string signUpCta = "login-mask";

        private readonly IHiddenMenuAvailable hiddenMenuAvailable;

        private readonly ICurrentTextsViewModel currentTextsViewModel;

        private readonly IMainWindowStateViewModel mainWindowStateViewModel;

        private readonly IDisplayCloseDialog displayCloseDialog;

        private readonly IEventAggregator eventAggregator;

        private readonly ILoginFacade loginFacade;

        private readonly IDna2260 dna2260;

        private readonly IDialogConfigurationHandling dialogConfigurationHandling;

        private readonly IDna2578 dna2578;

        private readonly IDna2754 dna2754;

        private readonly IDna2987 dna2987;

        private readonly IDna3112 dna3112;

        private readonly IDna3240 dna3240;
        public ILoginViewModel LoginViewModel { get; }

        public bool IsHiddenMenuVisible => hiddenMenuAvailable.IsHiddenMenuAvailable;

        public SimpleCommand CloseAppCommand { get; }

        public SimpleCommand ShowAboutCommand { get; }

        public SimpleCommand ShowFeedbackCommand { get; }

        public SimpleCommand ShowSupportCommand { get; }

        public SimpleCommand ShowPrivacyCommand { get; }

        public SimpleCommand ShowSettingsCommand { get; }

        public SimpleCommand ShowSavedTranslationsCommand { get; }

        public SimpleCommand ShowHiddenMenuCommand { get; }

        public SimpleCommand ShowDeepLProPageCommand { get; }

        public SimpleCommand ShowAccountPageCommand { get; }

        public SimpleCommand ShowMenuCommand { get; }

        public SimpleCommand ShowLogoutMenuCommand { get; }

        public SimpleCommand ShowUpgradeToProCommand { get; }

        public SimpleCommand ShowLoginViewCommand { get; }
        public SimpleAsyncCommand LogoutCommand { get; }

        public SimpleCommand CloseSavedTranslationsBaloonCommand { get; }

        public SimpleCommand ShowSurveyCommand { get; }

        public SimpleCommand OpenWhatsNewCommand { get; }

        public ICommand UpgradePlanCommand { get; }

        /// <summary>
        /// CurrentTexts is read on every get, so the constructor raises PropertyChanged for this
        /// property whenever CurrentTexts changes; a language switch then refreshes the banner.
        /// </summary>
        public string UpgradeBannerText => this.dna2260.ShowUpgradeText ? this.currentTextsViewModel.CurrentTexts.doctrans_pro_upgrade : this.currentTextsViewModel.CurrentTexts.try_pro_short;

        /// <summary>
        /// Set to true by the SavedTranslationsSave subscription and cleared by
        /// CloseSavedTranslationsBaloonCommand.
        /// </summary>
        private bool isOnboardingSavedTranslationsBaloonOpen;

        public bool IsOnboardingSavedTranslationsBaloonOpen
        {
            get => this.isOnboardingSavedTranslationsBaloonOpen;
            set => this.SetAndRaisePropertyChanged(ref this.isOnboardingSavedTranslationsBaloonOpen, value);
        }

        /// <summary>
        /// This property and the next two pass the dna flags straight through. This class raises no
        /// PropertyChanged for them, so a binding sees the value read at binding time.
        /// </summary>
        public bool ShowTryProMenuItem => this.dna2578.ShowNewTryProMenuItem;

        public bool ShowSurveyMenuItem => this.dna2754.ShowSurvey;

        public bool ShowWhatsNewMenuItem => this.dna2987.ShowWhatsNewMenu;

        /// <summary>
        /// Inverts the persisted HasWhatsNewBeenShown flag. The getter also requires
        /// ShowWhatsNewMenu, so the dot stays hidden while the menu item is hidden, whatever the
        /// flag says.
        /// </summary>
        public bool ShowWhatsNewDot
        {
            get
            {
                return this.dna2987.ShowWhatsNewMenu && !this.dialogConfigurationHandling.HasWhatsNewBeenShown;
            }

            set
            {
                // The setter writes and raises only when the stored flag differs from !value. For
                // example, with the flag false, setting the dot to false stores true and raises
                // once. Setting false again finds true == true and does nothing.
                if (this.dialogConfigurationHandling.HasWhatsNewBeenShown != !value)
                {
                    this.dialogConfigurationHandling.HasWhatsNewBeenShown = !value;
                    this.RaisePropertyChanged(nameof(this.ShowWhatsNewDot));
                }
            }
        }

        private bool showUpgradeMenuItem;

        /// <summary>
        /// The private setter is used only by UpdateShowUpgradeMenuItem, so the value changes only
        /// on construction or on a user change.
        /// </summary>
        public bool ShowUpgradeMenuItem
        {
            get => this.showUpgradeMenuItem;
            private set => this.SetAndRaisePropertyChanged(ref this.showUpgradeMenuItem, value);
        }

        public bool ShowSavedTranslationsTab => this.dna3240.ShowSavedTranslationsAsTab;

        /// <summary>
        /// The display services, the page switcher and the scheduler are used only inside the
        /// command lambdas and the subscriptions, so they are captured there rather than stored in
        /// fields. The subscriptions start during construction and stay live until
        /// compositeDisposable is disposed.
        /// </summary>
        public MenuBarViewModel(
            ILoginViewModel loginViewModel,
            IMainWindowStateViewModel mainWindowStateViewModel,
            IDisplayCloseDialog displayCloseDialog,
            IDisplayExternalSites displayExternalSites,
            IHiddenMenuAvailable hiddenMenuAvailable,
            IDisplayHiddenMenu displayHiddenMenu,
            IDisplaySavedTranslations displaySavedTranslations,
            ISwitchMainWindowPage switchMainWindowPage,
            ICurrentTextsViewModel currentTextsViewModel,
            IEventAggregator eventAggregator,
            IHaveMainScheduler haveMainScheduler,
            CompositeDisposable compositeDisposable,
            IDialogConfigurationHandling dialogConfigurationHandling,
            IDisplayLoginView displayLoginView,
            IDisplayFeedbackView displayFeedbackView,
            IDisplayWhatsNewView displayWhatsNewView,
            ILoginFacade loginFacade,
            IDna2260 dna2260,
            IDna2578 dna2578,
            IDna2754 dna2754,
            IDna2987 dna2987,
            IDna3112 dna3112,
            IDna3240 dna3240)
        {
            this.LoginViewModel = loginViewModel;
            this.hiddenMenuAvailable = hiddenMenuAvailable;
            this.currentTextsViewModel = currentTextsViewModel;
            this.eventAggregator = eventAggregator;
            this.mainWindowStateViewModel = mainWindowStateViewModel;
            this.displayCloseDialog = displayCloseDialog;
            this.loginFacade = loginFacade;
            this.dna2260 = dna2260;
            this.dialogConfigurationHandling = dialogConfigurationHandling;
            this.dna2578 = dna2578;
            this.dna2754 = dna2754;
            this.dna2987 = dna2987;
            this.dna3112 = dna3112;
            this.dna3240 = dna3240;

            // In each command that records a click, SendClickStatistic runs before the action. The
            // statistic therefore carries the tab that was selected when the user clicked, before
            // any page switch or dialog happens.
            this.CloseAppCommand = new SimpleCommand(() =>
                {
                    this.SendClickStatistic(MenuBarClickStatistic.MenuBarItem.Close);
                    this.CloseAppExecute();
                });

            this.ShowAboutCommand = new SimpleCommand(() =>
                {
                    this.SendClickStatistic(MenuBarClickStatistic.MenuBarItem.About);
                    switchMainWindowPage.SwitchPage(MainWindowPage.About);
                });

            this.ShowFeedbackCommand = new SimpleCommand(() =>
                {
                    this.SendClickStatistic(MenuBarClickStatistic.MenuBarItem.Feedback);
                    displayFeedbackView.Show();
                });

            this.ShowSupportCommand = new SimpleCommand(() =>
                {
                    this.SendClickStatistic(MenuBarClickStatistic.MenuBarItem.SupportSite);
                    displayExternalSites.ShowSupportSite(null);
                });

            this.ShowPrivacyCommand = new SimpleCommand(() =>
                {
                    this.SendClickStatistic(MenuBarClickStatistic.MenuBarItem.PrivacyPoliySite);
                    displayExternalSites.ShowPrivacyPolicySite();
                });

            this.ShowSettingsCommand = new SimpleCommand(() =>
                {
                    this.SendClickStatistic(MenuBarClickStatistic.MenuBarItem.Settings);
                    switchMainWindowPage.SwitchPage(MainWindowPage.Settings);
                });

            this.ShowSavedTranslationsCommand = new SimpleCommand(
                () =>
                {
                    this.SendClickStatistic(
                        MenuBarClickStatistic.MenuBarItem.SavedTranslations);
                    displaySavedTranslations.Display(
                        SavedTranslationsDisplayMode.Normal);
                });

            this.ShowUpgradeToProCommand = new SimpleCommand(
                () =>
                {
                    this.SendClickStatistic(
                        MenuBarClickStatistic.MenuBarItem.UpgradeToProSite);
                    displayExternalSites.ShowProSite(upgradeToProCta);
                });

            this.ShowDeepLProPageCommand = new SimpleCommand(
                () =>
                {
                    this.SendClickStatistic(
                        MenuBarClickStatistic.MenuBarItem.ShowDeepLProPage);
                    displayExternalSites.ShowProSite(signUpCta);
                });

            this.ShowAccountPageCommand = new SimpleCommand(
                () =>
                {
                    this.SendClickStatistic(MenuBarClickStatistic.MenuBarItem.AccountPage);
                    displayExternalSites.ShowAccountPage(null);
                });

            // This command records no click statistic. The same holds for ShowHiddenMenuCommand,
            // CloseSavedTranslationsBaloonCommand and ShowSurveyCommand.
            this.ShowLoginViewCommand = new SimpleCommand(
                () =>
                {
                    displayLoginView.Show(DisplayLoginRequestViewModel.UsernameAndPassword);
                });

            // The statistic is published synchronously. The lambda then returns the LogoutAsync
            // task to SimpleAsyncCommand instead of awaiting it here.
            this.LogoutCommand = new SimpleAsyncCommand(() =>
                {
                    this.SendClickStatistic(MenuBarClickStatistic.MenuBarItem.Logout);
                    return this.LoginViewModel.LogoutAsync();
                });

            this.ShowHiddenMenuCommand = new SimpleCommand(displayHiddenMenu.Show);

            // This command and ShowLogoutMenuCommand only record the click; they take no other
            // action.
            this.ShowMenuCommand = new SimpleCommand(() =>
                {
                    this.SendClickStatistic(MenuBarClickStatistic.MenuBarItem.Hamburger);
                });

            this.ShowLogoutMenuCommand = new SimpleCommand(() =>
                {
                    this.SendClickStatistic(MenuBarClickStatistic.MenuBarItem.User);
                });

            this.CloseSavedTranslationsBaloonCommand = new SimpleCommand(
                () =>
                {
                    this.IsOnboardingSavedTranslationsBaloonOpen = false;
                });

            this.ShowSurveyCommand = new SimpleCommand(
                () =>
                {
                    // The URL is read when the command runs. If it is null, the command does
                    // nothing and sends no statistic.
                    var surveyUrl = dna2754.SurveyUrl;
                    if (surveyUrl != null)
                    {
                        displayExternalSites.ShowExternalSite(surveyUrl, false, null, true);
                    }
                });

            this.OpenWhatsNewCommand = new SimpleCommand(
                () =>
                {
                    this.SendClickStatistic(
                        MenuBarClickStatistic.MenuBarItem.WhatsNew);
                    // Clearing the dot through the setter persists HasWhatsNewBeenShown = true, so
                    // the dot does not come back for later opens.
                    this.ShowWhatsNewDot = false;
                    displayWhatsNewView.Show();
                });

            this.UpgradePlanCommand = new SimpleCommand(
                () =>
                {
                    this.SendClickStatistic(MenuBarClickStatistic.MenuBarItem.UpgradeMenuItem);
                    displayExternalSites.ShowProSite(upgradeMenuItemCta);
                });

            // Note that this actually subscribes to the message as soon as this class is instantiated
            this.eventAggregator.Observe<SavedTranslationsSave>()
                .Where(_ => !this.dna3240.ShowSavedTranslationsAsTab)
                .ObserveOn(haveMainScheduler.MainScheduler)
                .Subscribe(_ =>
                {
                    // The onboarding flag is set in the same step that opens the balloon, so only
                    // the first save that passes the filter opens it. Saves made while dna3240
                    // shows saved translations as a tab are filtered out before this point and do
                    // not consume the flag. The handler runs on the main scheduler because it sets
                    // a bound property.
                    if (!this.dialogConfigurationHandling
                        .HasSavedTranslationsOnboardingBaloonBeenShown)
                    {
                        this.IsOnboardingSavedTranslationsBaloonOpen = true;
                        this.dialogConfigurationHandling
                            .HasSavedTranslationsOnboardingBaloonBeenShown = true;
                    }
                })
                .DisposeLaterBy(compositeDisposable);

            // Using observe here only to trigger updates if the login state changes.
            this.loginFacade.ObserveUserChanges.Subscribe(_ =>
            {
                // The emitted value is ignored; any user change triggers a full recomputation from
                // loginFacade.CurrentUser.
                this.UpdateShowUpgradeMenuItem();
            }).DisposeLaterBy(compositeDisposable);

            // Computes the starting value directly, so the flag is correct even before the
            // user-change subscription emits anything.
            this.UpdateShowUpgradeMenuItem();

            // Only PropertyChanged for UpgradeBannerText is raised; its getter then reads the new
            // texts.
            this.currentTextsViewModel.ObserveProperty(nameof(ICurrentTextsViewModel.CurrentTexts))
                .Subscribe(_ => { this.RaisePropertyChanged(nameof(this.UpgradeBannerText)); })
                .DisposeLaterBy(compositeDisposable);
        }

        /// <summary>
        /// The &amp;&amp; chain short-circuits in order: first the dna3112 option, then the login
        /// state, then the type test. A logged-in user that is not an IUserWithIdentity gives
        /// false, and IsUserUpgradeable is never called for it.
        /// </summary>
        private void UpdateShowUpgradeMenuItem()
        {
            this.ShowUpgradeMenuItem = this.dna3112.ShowUpgradeOptionInMenu
                                        && this.loginFacade.CurrentUser.IsLoggedIn
                                        && this.loginFacade.CurrentUser is IUserWithIdentity user
                                        && IsUserUpgradeable(user);
        }

        /// <summary>
        /// Returns true only for two combinations: an Admin on Starter or Academic, or a Member on
        /// Pro or Ultimate. Any other pair gives false; for example, an Admin on Pro gives false,
        /// and so does a Member on Starter.
        /// </summary>
        private static bool IsUserUpgradeable(IUserWithIdentity user)
        {
            if (user.TeamStatus == TeamStatus.Admin
                && (user.AccountProduct == AccountProduct.Starter
                    || user.AccountProduct == AccountProduct.Academic))
            {
                return true;
            }

            if (user.TeamStatus == TeamStatus.Member
                && (user.AccountProduct == AccountProduct.Pro
                    || user.AccountProduct == AccountProduct.Ultimate))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// SelectedTab is read at publish time. DocumentTranslator maps to Files, SavedTranslations
        /// maps to SavedTranslations, and every other tab falls through to Text.
        /// </summary>
        private void SendClickStatistic(
            MenuBarClickStatistic.MenuBarItem clickedItem)
        {
            this.eventAggregator.Publish(
                new MenuBarClickStatistic(
                    clickedItem,
                    this.mainWindowStateViewModel.SelectedTab switch
                        {
                            MainWindowTab.DocumentTranslator => ViewOpenedKind.Files,
                            MainWindowTab.SavedTranslations => ViewOpenedKind.SavedTranslations,
                            _ => ViewOpenedKind.Text,
                        }));
        }

        /// <summary>
        /// Only shows the close dialog; nothing in this class ends the application.
        /// </summary>
        private void CloseAppExecute() => this.displayCloseDialog.Show();
    }
}
