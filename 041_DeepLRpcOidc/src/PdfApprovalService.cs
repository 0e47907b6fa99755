/*
 * Wraps two calls of the account service's gRPC client: one reads the account's PDF feature status
 * and maps the wire enum onto the model's enum, the other sends the consent flag. Both calls pass
 * the context's metadata, a deadline from GetDeadline and the caller's token, so a call ends at
 * the deadline or on cancellation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using DeepL.Models.DocumentTranslation.Pdf;
using DeepL.Models.Routing;
using DeepL.PB.Account;
using DeepL.Utilities.DI;
using DeepL.Utilities.Url;

namespace DeepL.Rpc.Oidc;

/// <summary>
/// Asks the account service whether the signed-in account may translate PDF documents, and stores
/// the account's consent there.
/// </summary>
internal sealed class PdfApprovalService : GrpcClientBase<AccountService.AccountServiceClient>,
    IPdfApprovalService, IContainerInstance
{
    /// <summary>
    /// The route is resolved against the base URL with Uri's relative rules: a base path ending in
    /// /api/ joined with the route account gives /api/account, but without the trailing slash the
    /// last segment is replaced, and an absolute route replaces the base entirely.
    /// </summary>
    public PdfApprovalService(IRoutesConfig routesConfig, IBaseRouteConfiguration baseRouteConfiguration,
        IGrpcClientBaseContext context)
        : base(c => new AccountService.AccountServiceClient(c),
            new Url(new Uri(new Uri(baseRouteConfiguration.BaseUrl.FullPath), routesConfig.AccountService).AbsoluteUri, false),
            context)
    {
    }

    public async Task<Models.DocumentTranslation.Pdf.PdfFeatureStatus> GetPdfFeatureStatusAsync(CancellationToken cancel = default)
    {
        var response = await Client.GetPdfFeatureStatusAsync(
            new GetPdfFeatureStatusRequest(), Context.Metadata, GetDeadline(), cancel);
        // Named statuses map one to one; any other wire value falls to FeatureDisabled, so an
        // unrecognised status denies the feature.
        return response.Status switch
        {
            PB.Account.PdfFeatureStatus.FeatureEnabled => Models.DocumentTranslation.Pdf.PdfFeatureStatus.FeatureEnabled,
            PB.Account.PdfFeatureStatus.TeamMemberApprovalRequired => Models.DocumentTranslation.Pdf.PdfFeatureStatus.TeamMemberApprovalRequired,
            PB.Account.PdfFeatureStatus.WrittenAuthorizationRequired => Models.DocumentTranslation.Pdf.PdfFeatureStatus.WrittenAuthorizationRequired,
            _ => Models.DocumentTranslation.Pdf.PdfFeatureStatus.FeatureDisabled
        };
    }

    /// <summary>
    /// Completes once the service has answered; nothing from the response is read.
    /// </summary>
    public async Task SetPdfFeatureAccountConsentAsync(bool accountConsent, CancellationToken cancel = default)
    {
        await Client.SetPdfFeatureAccountConsentAsync(
            new SetPdfFeatureAccountConsentRequest { AccountConsent = accountConsent }, Context.Metadata, GetDeadline(), cancel);
    }
}
