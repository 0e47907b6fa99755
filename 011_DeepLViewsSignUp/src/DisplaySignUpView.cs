/*
 * Opens the sign-up window as a modal dialog. Each Show call builds a new view model from the
 * campaign value and a new view. Both are created on the main scheduler, and the window is owned
 * by the window that is active at that moment.
 */
using System;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.SignUp;
using DeepL.ViewModels.SignUp.Display;
using DeepL.Views.Helper;

namespace DeepL.Views.SignUp;

internal class DisplaySignUpView : IDisplaySignUpView, IContainerInstance
{
    private readonly Func<string, ISignUpViewModel> viewModelFactory;

    private readonly Func<ISignUpViewModel, SignUpView> viewFactory;

    private readonly ICurrentActiveWindow currentActiveWindow;

    private readonly Lazy<IHaveMainScheduler> haveMainScheduler;

    public DisplaySignUpView(Lazy<IHaveMainScheduler> haveMainScheduler, ICurrentActiveWindow currentActiveWindow, Func<string, ISignUpViewModel> viewModelFactory, Func<ISignUpViewModel, SignUpView> viewFactory)
    {
        this.currentActiveWindow = currentActiveWindow;
        this.viewModelFactory = viewModelFactory;
        this.viewFactory = viewFactory;
        this.haveMainScheduler = haveMainScheduler;
    }

    public void Show(string utmCampaign)
    {
        // The scheduler is resolved lazily on the first Show call. The window must be created on
        // the main scheduler.
        haveMainScheduler.Value.MainScheduler.Schedule(delegate
        {
            ISignUpViewModel viewModel = viewModelFactory(utmCampaign);
            SignUpView signUpView = viewFactory(viewModel);
            signUpView.Owner = currentActiveWindow.GetCurrentActiveWindow();
            // ShowDialog blocks this scheduled work until the window closes.
            signUpView.ShowDialog();
        });
    }
}
