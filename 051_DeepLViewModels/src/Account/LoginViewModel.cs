/*
 * Exposes whether a user is logged in by reading the login facade's current user, and raises
 * IsLoggedIn's change notification on the main scheduler whenever the facade reports a user
 * change. The subscription lives until the view model is disposed.
 */
using System.Reactive.Linq;
using System.Threading.Tasks;
using DeepL.Models.Account;
using DeepL.Utilities.DI;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Helper;

namespace DeepL.ViewModels.Account;

internal sealed class LoginViewModel : ViewModelBase, ILoginViewModel, IContainerInstance
{
    private readonly ILoginFacade loginFacade;
    private readonly IDisposable userChanges;

    public LoginViewModel(ILoginFacade loginFacade, IHaveMainScheduler haveMainScheduler)
    {
        this.loginFacade = loginFacade;
        userChanges = loginFacade.ObserveUserChanges
                                 .ObserveOn(haveMainScheduler.MainScheduler)
                                 .Subscribe(_ => RaisePropertyChanged(nameof(IsLoggedIn)));
    }

    public bool IsLoggedIn => loginFacade.CurrentUser.IsLoggedIn;

    /// <summary>
    /// Signs the user out; the login is offered again.
    /// </summary>
    public Task LogoutAsync()
    {
        // The facade call is not awaited; the returned task is already complete.
        loginFacade.LogoutAndShowLogin();
        return Task.CompletedTask;
    }

    protected override void OnDispose() => userChanges.Dispose();
}
