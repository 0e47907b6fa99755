namespace DeepL.Rpc.Statistics
{
    /// <summary>
    /// Context provider interface for a windows native statistic
    /// </summary>
    public interface IStatisticContextProvider
    {
        /// <summary>
        /// Creates a context definition of type <see cref="Pb.Analytics.Windows.WindowsStatistic"/>,
        /// all statistics blend the context into their <see cref="Pb.Analytics.Windows.WindowsStatistic"/> representation.
        /// </summary>
        /// <returns>A context definition <see cref="Pb.Analytics.Windows.WindowsStatistic"/></returns>
        Pb.Analytics.Windows.WindowsStatistic CreateContext();
    }
}
