/*
 * Gives the view layer the model's user agent with the OS part, asking the model again on each
 * read.
 */
using DeepL.Models.Account;

namespace DeepL.ViewModels.Oidc
{
    internal class DeepLUserAgentViewModel : IDeepLUserAgentViewModel
    {
        private readonly IDeepLUserAgentWithOS deepLUserAgentWithOs;

        public DeepLUserAgentViewModel(IDeepLUserAgentWithOS deepLUserAgentWithOs)
        {
            this.deepLUserAgentWithOs = deepLUserAgentWithOs;
        }

        public string WithOs => deepLUserAgentWithOs.WithOS;
    }
}
