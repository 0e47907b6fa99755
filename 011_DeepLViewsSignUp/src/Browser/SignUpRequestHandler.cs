/*
 * Intercepts every navigation in the sign-up browser, logs its URL and passes it as an absolute
 * Uri to the view model before the base handler decides.
 */
using System;
using CefSharp;
using DeepL.ViewModels.SignUp;
using DeepL.Views.Browser;

namespace DeepL.Views.SignUp.Browser;

internal class SignUpRequestHandler : AbstractDeepLRequestHandler, ISignUpRequestHandler, IDeepLRequestHandler, IRequestHandler
{
    private readonly ISignUpViewModel signUpViewModel;

    public SignUpRequestHandler(ISignUpViewModel signUpViewModel)
    {
        this.signUpViewModel = signUpViewModel;
    }

    protected override bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
    {
        try
        {
            // A relative or malformed URL throws here and goes to the catch block.
            Uri requestUri = new Uri(request.Url, UriKind.Absolute);
            base.Logger.Debug("Signup-Browser Request: " + request.Url);
            signUpViewModel.ProcessRequest(requestUri);
            return base.OnBeforeBrowse(chromiumWebBrowser, browser, frame, request, userGesture, isRedirect);
        }
        catch (Exception ex)
        {
            base.Logger.Error("Exception in before browse during signup. Resource request url {RequestUri}: {Exception}", request.Url, ex);
            // In CefSharp, false means the navigation is not cancelled, so a failure here still
            // lets the page load.
            return false;
        }
    }
}
