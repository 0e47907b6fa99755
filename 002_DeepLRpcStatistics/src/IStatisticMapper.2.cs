namespace DeepL.Rpc.Statistics
{
    /// <summary>
    /// Mapper interface for a windows native statistic
    /// </summary>
    public interface IStatisticMapper
    {
        /// <summary>
        /// Gets the <see cref="DeepL.Models.Statistics.Statistic"/> Type this mapper maps
        /// </summary>
        /// <returns>A statistic type</returns>
        Type GetStatisticType();

        /// <summary>
        /// Mapps a from the domain created statistic to a windows analytics statistic
        /// </summary>
        /// <param name="statisticToMap">The domain specific statistic to map</param>
        void Apply(DeepL.Models.Statistics.Statistic statisticToMap, Pb.Analytics.Windows.WindowsStatistic statisticToSend);
    }
}
