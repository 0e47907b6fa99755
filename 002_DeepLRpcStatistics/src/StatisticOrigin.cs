namespace DeepL.Rpc.Statistics
{
    /// <summary>
    /// Indicates a statistics origin
    /// </summary>
    public enum StatisticOrigin
    {
        /// <summary>
        /// Sent by a native .NET application
        /// </summary>
        Native,

        /// <summary>
        /// Sent by a webview inside an application
        /// </summary>
        Webview,
    }
}
