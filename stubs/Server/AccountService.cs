// Stand-in for the program's account server: answers GetAccountInformation with the account it keeps,
// and keeps the account's PDF consent.
using DeepL.PB.Account;
using Grpc.Core;

namespace StandIn;

/// <summary>
/// The account service. There is no real sign-in: every call gets the one account kept here,
/// which tests may change through <see cref="Account"/>.
/// </summary>
public sealed class AccountService : DeepL.PB.Account.AccountService.AccountServiceBase, IStandInService
{
    /// <summary>The stand-in's account: a Premium subscription, active, with one upgrade.</summary>
    public GetAccountInformationResponse Account { get; set; } = new()
    {
        Uuid = Guid.NewGuid().ToString(),
        Name = "Stand-in user",
        Email = "user@example.invalid",
        Subscription = new Subscription
        {
            SubscriptionType = SubscriptionType.Premium,
            Product = Product.DeepLTranslatorUnlimitedMonthlyBilling,
            Status = SubscriptionStatus.Active,
            AvailableUpgrades = { new AvailableUpgrade { Product = Product.DeepLWriteUnlimitedMonthlyBilling } }
        }
    };

    /// <summary>
    /// Replaces the account with one given in the proto's JSON form, e.g.
    /// {"uuid": "…", "subscription": {"subscriptionType": "SUBSCRIPTION_TYPE_TEAMS"}}.
    /// </summary>
    public void SetAccount(string json)
    {
        Account = Google.Protobuf.JsonParser.Default.Parse<GetAccountInformationResponse>(json);
    }

    /// <summary>
    /// The account's PDF translation status; without a status of its own set by a test, PDF translation
    /// is enabled once the account has consented.
    /// </summary>
    public PdfFeatureStatus? PdfFeatureStatus { get; set; }

    public bool PdfConsent { get; private set; }

    public void Register(StandInServer server)
    {
        server.AddGrpcService(DeepL.PB.Account.AccountService.BindService(this));
    }

    public override Task<GetAccountInformationResponse> GetAccountInformation(GetAccountInformationRequest request, ServerCallContext context)
    {
        return Task.FromResult(Account.Clone());
    }

    public override Task<GetPdfFeatureStatusResponse> GetPdfFeatureStatus(GetPdfFeatureStatusRequest request, ServerCallContext context)
    {
        return Task.FromResult(new GetPdfFeatureStatusResponse
        {
            Status = PdfFeatureStatus ?? (PdfConsent ? DeepL.PB.Account.PdfFeatureStatus.FeatureEnabled : DeepL.PB.Account.PdfFeatureStatus.FeatureDisabled)
        });
    }

    public override Task<SetPdfFeatureAccountConsentResponse> SetPdfFeatureAccountConsent(SetPdfFeatureAccountConsentRequest request, ServerCallContext context)
    {
        PdfConsent = request.AccountConsent;
        return Task.FromResult(new SetPdfFeatureAccountConsentResponse());
    }
}
