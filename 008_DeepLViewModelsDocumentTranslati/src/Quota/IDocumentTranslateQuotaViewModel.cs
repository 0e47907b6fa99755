/*
 * Contract for the document quota display. It exposes the billing period text, used, limit and
 * remaining counts as long values, a reached flag, and separate team counts.
 */
namespace DeepL.ViewModels.DocumentTranslation.Quota;

public interface IDocumentTranslateQuotaViewModel
{
    bool ShowQuotas { get; }
    string BillingPeriodRangeText { get; }
    long DocumentQuotaUsed { get; }
    long DocumentQuotaLimit { get; }
    bool HasDocumentQuota { get; }
    long RemainingDocumentQuota { get; }
    bool IsDocumentQuotaReached { get; }
    bool IsTeam { get; }
    long TeamDocumentQuotaUsed { get; }
    long TeamDocumentQuotaLimit { get; }
}
