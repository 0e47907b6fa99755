/*
 * States of the sign-up browser; the view model keeps SignUpSuccess once reached.
 */
namespace DeepL.ViewModels.SignUp;

public enum SignUpBrowserState
{
    CefError,
    PageReady,
    PageError,
    SignUpSuccess,
    Show,
    LoadError
}
