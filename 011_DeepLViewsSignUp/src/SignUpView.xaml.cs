/*
 * Code-behind for the sign-up window. It sets the view model as DataContext and, if Chromium is
 * usable, hosts a sign-up browser. Otherwise it switches the view model to the Chromium-error
 * state. Subscriptions made on the first Loaded event fill in texts, and the browser is registered
 * for disposal when the window is unloaded. The first Escape press or the view model's close
 * signal closes the window.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.SignUp;
using DeepL.Views.Browser.Initialization;
using DeepL.Views.Helper;
using DeepL.Views.SignUp.Browser;

namespace DeepL.Views.SignUp;

public partial class SignUpView : Window
{
    public SignUpView(ISignUpViewModel signUpViewModel, ICefWrapper cefWrapper, IHaveMainScheduler haveMainScheduler, Func<ISignUpViewModel, SignUpDeepLBrowser> signUpBrowserFactory)
    {
        InitializeComponent();
        base.DataContext = signUpViewModel;
        CompositeDisposable disposables = new CompositeDisposable();
        // The browser is created only when the Chromium wrapper exists, has finished initializing
        // and reports no error.
        if (cefWrapper != null && cefWrapper.IsInitialized && !cefWrapper.IsError)
        {
            SignUpDeepLBrowser signUpDeepLBrowser = signUpBrowserFactory(signUpViewModel);
            SignUpWebViewHost.Child = signUpDeepLBrowser;
            // Take(1) means the statistics are sent and the texts are built only the first time
            // the window loads.
            Observable.FromEventPattern(this, "Loaded").Take(1).Subscribe(delegate
            {
                signUpViewModel.SendSignUpStartStatistic();
                signUpViewModel.SendSignUpClickoutStatistic();
                disposables.Add(signUpDeepLBrowser);
                MrMeeseeks.ResXToViewModelGenerator.ICurrentTextsViewModel currentTextsViewModel = signUpViewModel.CurrentTextsViewModel;
                // Fills the placeholders in the success description with the two bold parts, each
                // as a semi-bold Run.
                SignUpSuccessDescriptionTextBlock.ReplacePlaceholderWithInline(currentTextsViewModel.CurrentTexts.signUp_successPage_description, new System.Windows.Documents.Run(currentTextsViewModel.CurrentTexts.signUp_successPage_description_bold1)
                {
                    FontWeight = FontWeights.SemiBold
                }, new System.Windows.Documents.Run(currentTextsViewModel.CurrentTexts.signUp_successPage_description_bold2)
                {
                    FontWeight = FontWeights.SemiBold
                });
            });
        }
        else
        {
            // With no usable browser, the view shows the Chromium error state, and its message
            // text is formatted once the window loads.
            signUpViewModel.SignUpBrowserState = SignUpBrowserState.CefError;
            Observable.FromEventPattern(this, "Loaded").Take(1).Subscribe(delegate
            {
                MrMeeseeks.ResXToViewModelGenerator.ICurrentTextsViewModel currentTextsViewModel = signUpViewModel.CurrentTextsViewModel;
                TextBlockExtensions.ReplacePlaceholderWithBoldText(CefErrorMessage, currentTextsViewModel.CurrentTexts.app_cefError_signUp, currentTextsViewModel.CurrentTexts.app_cefError_bold);
            });
        }
        // Disposing on Unloaded releases the browser and also ends this subscription, because it
        // is itself added to the same collection.
        Observable.FromEventPattern(this, "Unloaded").Subscribe(delegate
        {
            disposables.Dispose();
        }).DisposeLaterBy(disposables);
        // Only the first Escape key press is handled. It goes through CloseCommand instead of
        // closing the window directly.
        Observable.Where(Observable.FromEventPattern<KeyEventArgs>(this, "KeyDown"), (System.Reactive.EventPattern<KeyEventArgs> e) => e.EventArgs.Key == Key.Escape).Take(1)
            .Subscribe(delegate
            {
                signUpViewModel.CloseCommand.Execute(null);
            });
        // Close is moved to the main scheduler because a WPF window has to be closed on its UI
        // thread, and the close signal may arrive on another thread.
        Observable.Take(Observable.ObserveOn(signUpViewModel.ObserveCloseSignal, haveMainScheduler.MainScheduler), 1).Subscribe(delegate
        {
            Close();
        });
    }
}
