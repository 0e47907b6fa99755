/*
 * Hosts the sign-up web page in an embedded Chromium browser and reports its loading progress to
 * the sign-up view model. The constructor takes the window background brush from the app resources
 * and applies its color to the browser. Once the browser starts, every stored cookie is removed. A
 * successful load marks the page ready and shown, and may inject a style script. A load error
 * records its text instead.
 */
using System;
using CefSharp;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Browser;
using DeepL.ViewModels.Proxy;
using DeepL.ViewModels.SignUp;
using DeepL.Views.Browser;
using DeepL.Views.Browser.Download;
using DeepL.Views.Browser.Initialization;
using DeepL.Views.Helper;
using DeepL.Views.Ui.Themes;

namespace DeepL.Views.SignUp.Browser;

public sealed class SignUpDeepLBrowser : AbstractDeepLBrowser, ITransient
{
    private readonly ISignUpViewModel signUpViewModel;

    private readonly ILogger logger;

    public SignUpDeepLBrowser(ISignUpViewModel signUpViewModel, IAppResourcesProvider appResourcesProvider, IHaveMainScheduler haveMainScheduler, ILogger logger, ICefWrapper cefWrapper, IInstanceProxyHandlingViewModel instanceProxyHandlingViewModel, ISignUpRequestHandler requestHandler, IDeepLDialogHandler dialogHandler, Func<IDeepLBrowser, DeepLKeyboardHandler> keyboardHandlerFactory, EmptyAppBridge emptyAppBridge)
        : base(signUpViewModel, cefWrapper, instanceProxyHandlingViewModel, logger, haveMainScheduler, requestHandler, dialogHandler, keyboardHandlerFactory, emptyAppBridge, null, null)
    {
        this.signUpViewModel = signUpViewModel;
        this.logger = logger;
        // When the resource is missing or is not a SolidColorBrush, the browser keeps its default
        // background color.
        if (appResourcesProvider.FindResourceByName<System.Windows.Media.SolidColorBrush>("SignUp.Window.Background") is { } solidColorBrush)
        {
            // Copies the alpha and RGB channels from the WPF color into a System.Drawing color,
            // because the browser control uses that color type.
            base.BackColor = System.Drawing.Color.FromArgb(solidColorBrush.Color.A, solidColorBrush.Color.R, solidColorBrush.Color.G, solidColorBrush.Color.B);
            // Passes the same color to the browser settings, so the background matches before page
            // content is drawn.
            base.BrowserSettings.BackgroundColor = base.BackColor.ToUInt();
        }
    }

    protected override void OnDispose()
    {
    }

    protected override void OnBrowserInitialized()
    {
        // Null URL and name in CefSharp delete all cookies, so the sign-up page loads with no
        // stored cookies.
        this.GetCookieManager().DeleteCookies(null, null, null);
    }

    protected override void OnBrowserLoadStart(FrameLoadStartEventArgs e)
    {
    }

    protected override void OnBrowserLoadEndOk(bool isMainFrame, FrameLoadEndEventArgs e)
    {
        signUpViewModel.IsPageReady = true;
        signUpViewModel.SignUpBrowserState = SignUpBrowserState.Show;
        // The style script runs only for URLs the view model accepts.
        if (signUpViewModel.IsPageJsModifyable(e.Url))
        {
            ModifyStyleOfSignUpPage();
        }
    }

    protected override void OnBrowserLoadEndNotOk(bool isMainFrame, FrameLoadEndEventArgs e)
    {
    }

    protected override void OnBrowserLoadError(LoadErrorEventArgs e)
    {
        // IsPageReady is set here as well, so the view stops waiting for the page and can show the
        // load error state with the text below.
        signUpViewModel.IsPageReady = true;
        signUpViewModel.SignUpBrowserState = SignUpBrowserState.LoadError;
        signUpViewModel.LoadErrorMessage = e.ErrorText;
    }

    private void ModifyStyleOfSignUpPage()
    {
        try
        {
            // A disposed browser has no frame to run the script in.
            if (!base.IsDisposed)
            {
                IFrame mainFrame = this.GetMainFrame();
                if (mainFrame != null && mainFrame.IsValid)
                {
                    // Lets the body scroll vertically, hides horizontal overflow and adds 80px of
                    // top padding to the first main element. The script runs asynchronously, so
                    // errors inside the page are not caught here.
                    mainFrame.ExecuteJavaScriptAsync("document.body.style.overflowY = 'auto'; \r\n                    document.body.style.overflowX = 'hidden';\r\n                    document.getElementsByTagName('main')[0].style.paddingTop = '80px'");
                }
            }
        }
        catch (Exception exception)
        {
            logger.Error("Could not modify signup page: {Exception}", exception);
        }
    }
}
