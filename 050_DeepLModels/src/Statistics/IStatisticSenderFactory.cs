/*
 * Hands out the statistic sender used to send statistics.
 */
namespace DeepL.Models.Statistics;

public interface IStatisticSenderFactory
{
    IStatisticSender Create();
}
