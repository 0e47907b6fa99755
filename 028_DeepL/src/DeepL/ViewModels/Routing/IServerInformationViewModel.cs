/*
 * Gives view models the server kind the routes point at.
 */
namespace DeepL.ViewModels.Routing
{
    public interface IServerInformationViewModel
    {
        RouteServerViewModel RouteServerViewModel { get; }
    }
}
