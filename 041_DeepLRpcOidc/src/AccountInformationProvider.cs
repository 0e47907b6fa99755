using System;
using System.Threading;
using System.Threading.Tasks;
using DeepL.Models.Oidc;
using DeepL.Models.Routing;
using DeepL.PB.Account;
using DeepL.Utilities.DI;
using DeepL.Utilities.Url;

namespace DeepL.Rpc.Oidc;

/// <summary>
/// Asks the account service for the signed-in user's account.
/// </summary>
internal sealed class AccountInformationProvider : GrpcClientBase<AccountService.AccountServiceClient>,
    IAccountInformationProvider, IContainerInstance
{
    /// <summary>
    /// The account route is joined to the main address like the other service routes, so it may
    /// be relative.
    /// </summary>
    public AccountInformationProvider(IRoutesConfig routesConfig, IBaseRouteConfiguration baseRouteConfiguration,
        IGrpcClientBaseContext context)
        : base(c => new AccountService.AccountServiceClient(c),
            new Url(new Uri(new Uri(baseRouteConfiguration.BaseUrl.FullPath), routesConfig.AccountService).AbsoluteUri, false),
            context)
    {
    }

    public async Task<AccountInformation> GetAccountInformationAsync(CancellationToken cancellationToken = default)
    {
        var response = await Client.GetAccountInformationAsync(
            new GetAccountInformationRequest(), Context.Metadata, GetDeadline(), cancellationToken);
        return AccountInformationBuilder.Create(response);
    }
}
