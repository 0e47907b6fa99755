namespace DeepL.Rpc.Statistics
{
    /// <summary>
    /// A further reporting backend that receives every prepared statistic besides the legacy sender.
    /// </summary>
    public interface IStatisticMirror : IPreparedStatisticSender
    {
    }
}
