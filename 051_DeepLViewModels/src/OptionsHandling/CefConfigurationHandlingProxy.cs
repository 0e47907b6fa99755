/*
 * Lets views read and write the stored last started Cef version by forwarding each access to the
 * model's configuration handling.
 */
using DeepL.Models.OptionsHandling;

namespace DeepL.ViewModels.OptionsHandling
{
    internal class CefConfigurationHandlingProxy : ICefConfigurationHandlingProxy
    {
        private readonly ICefConfigurationHandling cefConfigurationHandling;

        public CefConfigurationHandlingProxy(ICefConfigurationHandling cefConfigurationHandling)
        {
            this.cefConfigurationHandling = cefConfigurationHandling;
        }

        public string? LastStartedCefVersion
        {
            get => cefConfigurationHandling.LastStartedCefVersion;
            // A null from the views is stored as an empty string, so the model never receives
            // null.
            set => cefConfigurationHandling.LastStartedCefVersion = value ?? string.Empty;
        }
    }
}
