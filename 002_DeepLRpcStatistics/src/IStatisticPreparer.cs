/*
 * Declares turning a domain statistic into a PreparedStatistic for sending.
 */
namespace DeepL.Rpc.Statistics
{
    internal interface IStatisticPreparer
    {
        PreparedStatistic Prepare(Models.Statistics.Statistic statistic);
    }
}
