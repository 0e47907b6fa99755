using System;
using System.Linq;
using DeepL.Models.Statistics;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics
{
    /// <summary>
    /// Converter interface for a windows native statistics
    /// </summary>
    public interface IWindowsStatisticConverter
    {
        /// <summary>
        /// Converts a <see cref="Statistic"/> to a <see cref="Pb.Analytics.Windows.WindowsStatistic"/>,
        /// by using its context and mapping a specific statistic type from <see cref="Statistic"/> to
        /// a <see cref="Pb.Analytics.Windows.WindowsStatistic"/>
        /// </summary>
        /// <param name="statistic">The total <see cref="DeepL.Models.Statistics.Statistic"/> to be converted</param>
        /// <returns>A <see cref="Pb.Analytics.Windows.WindowsStatistic"/></returns>
        Pb.Analytics.Windows.WindowsStatistic Convert(Statistic statistic);
        
        /// <summary>
        /// Gets the context for creating a <see cref="Pb.Analytics.Windows.WindowsStatistic"/>
        /// </summary>
        /// <param name="statistic">A <see cref="Statistic"/> that contains all necessary information for building a context.</param>
        /// <returns>A <see cref="Pb.Analytics.Windows.WindowsStatistic"/></returns>
        Pb.Analytics.Windows.WindowsStatistic ConvertContext(Statistic statistic);
    }
}
