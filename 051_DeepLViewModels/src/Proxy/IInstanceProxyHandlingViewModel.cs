namespace DeepL.ViewModels.Proxy
{
    /// <summary>
    /// The user's proxy settings in the form the embedded browser takes them.
    /// </summary>
    public interface IInstanceProxyHandlingViewModel
    {
        /// <summary>
        /// True only when the user's proxy settings can be applied.
        /// </summary>
        bool UseProxyInWebView { get; }

        string BuildProxyServerString();
    }
}
