/*
 * Copies the current admin status onto the statistic's client information, translating it into the
 * statistic's own admin state.
 */
using DeepL.Utilities.Shell;

namespace DeepL.Models.Statistics.Enricher;

internal class AdminEnricher : IStatisticEnricher
{
    private readonly ICurrentAdminStatus currentAdminStatus;

    public AdminEnricher(ICurrentAdminStatus currentAdminStatus)
    {
        this.currentAdminStatus = currentAdminStatus;
    }
    public void Enrich(Statistic statistic)
    {
        // Any status other than the two known values is reported as Unknown rather than as Yes or
        // No.
        statistic.ClientInformation.Admin = currentAdminStatus.AdminStatus switch
        {
            AdminStatus.IsAdmin => ClientInformation.AdminState.Yes,
            AdminStatus.IsNotAdmin => ClientInformation.AdminState.No,
            _ => ClientInformation.AdminState.Unknown,
        };
    }
}
