using DeepL.Models.OptionsHandling;

namespace DeepL.ViewModels.Proxy
{
    internal class InstanceProxyHandlingViewModel : IInstanceProxyHandlingViewModel
    {
        private readonly IUserProxyHandling userProxyHandling;

        public InstanceProxyHandlingViewModel(IUserProxyHandling userProxyHandling)
        {
            this.userProxyHandling = userProxyHandling;
        }

        public bool UseProxyInWebView => userProxyHandling.AreSettingsApplyable();

        /// <summary>
        /// The browser takes the proxy with its scheme, as the translator page's browser does.
        /// </summary>
        public string BuildProxyServerString() => userProxyHandling.BuildProxyServerString(true);
    }
}
