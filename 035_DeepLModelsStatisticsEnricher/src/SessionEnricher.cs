/*
 * Stamps the statistic with the session manager's session id as it stands when Enrich runs.
 */
using DeepL.Models.Session;

namespace DeepL.Models.Statistics.Enricher;
public class SessionEnricher : IStatisticEnricher
{
    private readonly ISessionManager sessionManager;

    public SessionEnricher(ISessionManager sessionManager)
    {
        this.sessionManager = sessionManager;
    }
    public void Enrich(Statistic statistic)
    {
        statistic.SessionId = sessionManager.SessionId;
    }
}
