using System.Threading.Tasks;
using DeepL.Models.Account;
using DeepL.Utilities.DI;

namespace DeepL.ViewModels.Account;

internal sealed class LoginViewModel : ILoginViewModel, IContainerInstance
{
    private readonly ILoginFacade loginFacade;

    public LoginViewModel(ILoginFacade loginFacade) => this.loginFacade = loginFacade;

    /// <summary>
    /// Signs the user out; the login is offered again.
    /// </summary>
    public Task LogoutAsync()
    {
        loginFacade.LogoutAndShowLogin();
        return Task.CompletedTask;
    }
}
