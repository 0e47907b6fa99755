/*
 * Adds nothing to IDeepLRequestHandler; it only gives sign-up handlers a distinct type.
 */
using DeepL.Views.Browser;

namespace DeepL.Views.SignUp.Browser;

public interface ISignUpRequestHandler : IDeepLRequestHandler
{
}
