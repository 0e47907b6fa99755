namespace DeepL.ViewModels.Oidc
{
    public interface IDeepLUserAgentViewModel
    {
        /// <summary>
        /// The app's user agent with the OS part, as the embedded browser sends it.
        /// </summary>
        string WithOs { get; }
    }
}
