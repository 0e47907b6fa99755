/*
 * Marks an uninstall; the type adds no data of its own.
 */
namespace DeepL.Models.Statistics.Domain;

public sealed class UninstalledStatistic : Statistic
{
}
