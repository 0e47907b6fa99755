using System;
using Autofac;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Proxy;
using DeepL.ViewModels.SignUp;
using DeepL.Views.Browser;
using DeepL.Views.Browser.Initialization;
using DeepL.Views.SignUp.Browser;
using DeepL.Views.Ui.Themes;

namespace DeepL.Views.SignUp;

/// <summary>
/// Each sign-up view gets a view model of its own; the browser's request handler must watch that
/// same view model, so both are given it when the browser is created for it.
/// </summary>
internal sealed class SignUpModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        builder.Register((c, p) =>
        {
            var signUpViewModel = p.TypedAs<ISignUpViewModel>();
            return new SignUpDeepLBrowser(signUpViewModel, c.Resolve<IAppResourcesProvider>(), c.Resolve<IHaveMainScheduler>(),
                c.Resolve<ILogger>(), c.Resolve<ICefWrapper>(), c.Resolve<IInstanceProxyHandlingViewModel>(),
                new SignUpRequestHandler(signUpViewModel), c.Resolve<IDeepLDialogHandler>(),
                c.Resolve<Func<IDeepLBrowser, DeepLKeyboardHandler>>(), c.Resolve<EmptyAppBridge>());
        }).AsSelf();
    }
}
