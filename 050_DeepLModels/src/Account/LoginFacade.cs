using System;
using System.Threading;
using System.Threading.Tasks;
using DeepL.Models.Oidc;
using DeepL.Models.Oidc.Api;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;

namespace DeepL.Models.Account;

/// <summary>
/// Signs in and out. The sign-in is a plain stand-in with no login page and no key: it opens a
/// session of its own and takes the account the account service gives for it. The app starts
/// signed out.
/// </summary>
public sealed class LoginFacade : ILoginFacade, IOidcBusyIndicator, IContainerInstance
{
    private readonly CurrentUser currentUser;
    private readonly CurrentIdentity currentIdentity;
    private readonly IAccountInformationProvider accountInformationProvider;
    private readonly ILogger logger;
    private int signInsUnderWay;

    public LoginFacade(
        CurrentUser currentUser,
        CurrentIdentity currentIdentity,
        IAccountInformationProvider accountInformationProvider,
        ILogger logger)
    {
        this.currentUser = currentUser;
        this.currentIdentity = currentIdentity;
        this.accountInformationProvider = accountInformationProvider;
        this.logger = logger;
    }

    public IUser CurrentUser => currentUser.User;

    public IObservable<IUser> ObserveUserChanges => currentUser.ObserveUserChanges;

    public bool IsBusy => Volatile.Read(ref signInsUnderWay) > 0;

    /// <summary>
    /// On failure the user stays signed out and the result carries the error; a cancelled sign-in
    /// throws.
    /// </summary>
    public async Task<LoginResult> LoginAsync(CancellationToken cancellationToken = default)
    {
        string accessToken = Guid.NewGuid().ToString("N");
        currentIdentity.SignIn(accessToken);
        Interlocked.Increment(ref signInsUnderWay);
        try
        {
            AccountInformation accountInformation = await accountInformationProvider.GetAccountInformationAsync(cancellationToken);
            currentUser.SetUser(new AccountUser(accountInformation));
            logger.Info("Signed in: {AccountInformation}", accountInformation);
            return new LoginResult
            {
                AccessToken = accessToken,
                UserName = accountInformation.Name,
                UserEmail = accountInformation.Email,
                AccountId = accountInformation.UserId
            };
        }
        catch (Exception exception)
        {
            currentIdentity.SignOut(null);
            if (exception is OperationCanceledException)
            {
                throw;
            }

            logger.Warning(exception, "Sign-in failed");
            return new LoginResult { Error = LoginError.Other, ErrorText = exception.Message };
        }
        finally
        {
            Interlocked.Decrement(ref signInsUnderWay);
        }
    }

    /// <summary>
    /// Signs out; the views that offer the login follow the user change.
    /// </summary>
    public void LogoutAndShowLogin()
    {
        Logout(null);
    }

    private void Logout(string? involuntaryLogoutReason)
    {
        currentIdentity.SignOut(involuntaryLogoutReason);
        currentUser.SetUser(new AnonymousUser());
    }
}
