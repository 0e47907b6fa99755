/*
 * Builds Quotas from the quota response: the billing period becomes a TimeInterval of
 * DateTimeOffsets, and the account and team document counts and limits are narrowed to int by
 * casts.
 */
using DeepL.Models.DocumentTranslation;
using DeepL.PB.DocumentTranslation.Common;

namespace DeepL.Rpc.DocumentTranslation;

internal static class QuotasMapper
{
    public static Quotas Map(GetQuotaInfoResponse value)
    {
        var documentQuota = value.DocumentQuota;
        return new Quotas(
            new TimeInterval(value.BillingPeriodStart.ToDateTimeOffset(), value.BillingPeriodEnd.ToDateTimeOffset()),
            (int)documentQuota.AccountDocumentCount,
            (int)documentQuota.AccountDocumentLimit,
            (int)documentQuota.TeamDocumentCount,
            (int)documentQuota.TeamDocumentLimit);
    }
}
