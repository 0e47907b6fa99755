/*
 * Contract for a sign-up browser view: a close signal, close and login commands, a settable
 * browser state and page flag, handling of navigated URIs and publishing of statistics.
 */
using DeepL.ViewModels.Browser;
using System;
using System.Reactive;

namespace DeepL.ViewModels.SignUp;

public interface ISignUpViewModel : IBrowserViewModel
{
    IObservable<Unit> ObserveCloseSignal { get; }
    System.Windows.Input.ICommand CloseCommand { get; }
    System.Windows.Input.ICommand LoginCommand { get; }
    SignUpBrowserState SignUpBrowserState { get; set; }
    bool IsPageReady { get; set; }
    void ProcessRequest(Uri uri);
    void SendSignUpClickoutStatistic();
    void SendSignUpStartStatistic();
    bool IsPageJsModifyable(string url);
}
