using DeepL.Models.Routing;

namespace DeepL.ViewModels.Routing
{
    internal class ServerInformationViewModel : IServerInformationViewModel
    {
        private readonly IServerInformation serverInformation;

        public ServerInformationViewModel(IServerInformation serverInformation)
        {
            this.serverInformation = serverInformation;
        }

        /// <summary>
        /// Only the live servers count as production; test and development servers do not.
        /// </summary>
        public RouteServerViewModel RouteServerViewModel => serverInformation.IsLive ? RouteServerViewModel.Production : RouteServerViewModel.Test;
    }
}
