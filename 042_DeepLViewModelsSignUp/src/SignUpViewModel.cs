/*
 * Drives an embedded sign-up web page. The constructor builds the page URL from the configured
 * sign-up route plus a click-out query. The view passes each navigated URI to ProcessRequest,
 * which detects sign-up success or a login route. Success sets a terminal state and publishes a
 * statistic. The login route closes this window and shows the OIDC login on the main scheduler.
 * Closing is only signalled through a subject that observers subscribe to, and disposal tears that
 * subject down.
 */
using DeepL.Models.Oidc.Api;
using DeepL.Models.Routing;
using DeepL.Models.Statistics.Domain;
using DeepL.Models.Utm;
using DeepL.Utilities.Events;
using DeepL.Utilities.Extensions;
using DeepL.ViewModels.Installer;
using DeepL.Utilities.Scheduling;
using DeepL.Utilities.Url;
using DeepL.ViewModels.Browser;
using DeepL.ViewModels.Dialogs;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.MainWindow.Display;
using DeepL.ViewModels.Oidc.Display;
using MrMeeseeks.ResXToViewModelGenerator;
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Input;

namespace DeepL.ViewModels.SignUp;

internal sealed class SignUpViewModel : AbstractBrowserViewModel, ISignUpViewModel
{
    private readonly IEventPublisher eventPublisher;
    private readonly IHaveMainScheduler haveMainScheduler;
    private readonly IDisplayOidcLogin displayOidcLogin;
    private readonly IRouteConfiguration routeConfiguration;
    private readonly string utmCampaign;

    /// <summary>
    /// Emits one Unit per close request; observers of ObserveCloseSignal do the actual closing.
    /// </summary>
    private readonly Subject<Unit> closeSignalSubject = new();
    private readonly CompositeDisposable compositeDisposable = [];

    /// <summary>
    /// Created once per instance, so the click-out query in Url and the clickout statistic carry
    /// the same id.
    /// </summary>
    private readonly Guid clickoutGuid = Guid.NewGuid();

    /// <summary>
    /// Starts as PageReady; the property setter refuses any change once SignUpSuccess is stored.
    /// </summary>
    private SignUpBrowserState browserState = SignUpBrowserState.PageReady;
    private bool isPageReady;

    public SignUpViewModel(
        string utmCampaign,
        ICurrentTextsViewModel currentTextsViewModel,
        IRouteConfiguration routeConfiguration,
        IEventPublisher eventPublisher,
        IHaveMainScheduler haveMainScheduler,
        ICurrentUser currentUser,
        IDisplayOidcLogin displayOidcLogin,
        IRestart restart) : base(
            currentUser,
            haveMainScheduler,
            currentTextsViewModel,
            restart)
    {
        this.utmCampaign = utmCampaign;
        this.eventPublisher = eventPublisher;
        this.haveMainScheduler = haveMainScheduler;
        this.displayOidcLogin = displayOidcLogin;
        this.routeConfiguration = routeConfiguration;

        // Registers the subject so OnDispose disposes it together with anything else added later.
        closeSignalSubject.DisposeLaterBy(compositeDisposable);

        // Appends utmCampaign, the App medium and clickoutGuid as a query to the configured
        // sign-up URL; Url is computed only here and never changes afterwards.
        Url = routeConfiguration
            .SignUpPageUrl
            .AppendQuery(new ClickOutQuery(utmCampaign, UtmMedium.App.ToParameterString(), clickoutGuid.ToString()))
            .FullPathWithQuery;

        CloseCommand = new SimpleCommand(CloseSignUpWindow);

        // The login button publishes GoToLogin before switching, whereas a login URI seen in
        // ProcessRequest switches without any statistic.
        LoginCommand = new SimpleCommand(() =>
        {
            SendStatistic(SignUpStatistic.Action.GoToLogin);
            SwitchToLoginView();
        });
    }

    public IObservable<Unit> ObserveCloseSignal
        => closeSignalSubject.AsObservable();

    public ICommand CloseCommand { get; }

    public ICommand LoginCommand { get; }

    public override string Url { get; }

    public SignUpBrowserState SignUpBrowserState
    {
        get => browserState;
        set
        {
            // SignUpSuccess is terminal: a later assignment, for example PageError from the view,
            // is dropped silently and raises no change notification.
            if (browserState != SignUpBrowserState.SignUpSuccess)
            {
                SetAndRaisePropertyChanged(ref browserState, value);
            }
        }
    }

    public bool IsPageReady
    {
        get => isPageReady;
        set => SetAndRaisePropertyChanged(ref isPageReady, value);
    }

    public void ProcessRequest(Uri uri)
    {
        // After success every further navigation is ignored, so a redirect to /login that follows
        // sign-up does not open the login view.
        if (SignUpBrowserState == SignUpBrowserState.SignUpSuccess)
        {
            return;
        }

        // Success is checked before login, so a URI matching both is treated as a successful
        // sign-up.
        if (IsRequestSignUpSuccess(uri))
        {
            OnSignUpSuccessful();
            return;
        }

        if (IsRequestLogin(uri))
        {
            SwitchToLoginView();
        }
    }

    public void SendSignUpClickoutStatistic()
    {
        eventPublisher.Publish(new ClickoutStatistic(
            ClickoutStatistic.ClickoutType.SignUp,
            ViewOpenedKind.SignUp)
        {
            UtmCampaign = utmCampaign,
            Cid = clickoutGuid,
        });
    }

    public void SendSignUpStartStatistic() => SendStatistic(SignUpStatistic.Action.SignUpStarted);

    /// <summary>
    /// Compares against the configured sign-up URL without the click-out query added in the
    /// constructor, so only the base path and query must match as a prefix.
    /// </summary>
    public bool IsPageJsModifyable(string url) => url.StartsWith(routeConfiguration.SignUpPageUrl.FullPathWithQuery);

    /// <summary>
    /// Any path beginning with /login matches, for example /login or /login/sso; the host is not
    /// checked.
    /// </summary>
    private static bool IsRequestLogin(Uri requestUri) => requestUri.AbsolutePath.StartsWith("/login");

    private static bool IsRequestSignUpSuccess(Uri requestUri) => requestUri.Fragment.Contains("signup_successful")
                                                   || requestUri.Fragment.Contains("clearance_register_success");


    private void OnSignUpSuccessful()
    {
        // The state is set before publishing, and ProcessRequest then returns early, so
        // SignUpSucceeded is sent at most once through this path.
        SignUpBrowserState = SignUpBrowserState.SignUpSuccess;
        SendStatistic(SignUpStatistic.Action.SignUpSucceeded);
    }

    private void SendStatistic(SignUpStatistic.Action action)
        => eventPublisher.Publish(new SignUpStatistic(action));

    /// <summary>
    /// Schedules on the main scheduler: the sign-up window is signalled to close first, then the
    /// login is shown with the main window.
    /// </summary>
    private void SwitchToLoginView()
        => haveMainScheduler.MainScheduler.Schedule(() =>
        {
            CloseSignUpWindow();
            displayOidcLogin.ShowWithMainWindow(MainWindowPage.Login);
        });

    private void CloseSignUpWindow() => closeSignalSubject.OnNextUnit();

    protected override void OnDispose() => compositeDisposable.Dispose();
}
