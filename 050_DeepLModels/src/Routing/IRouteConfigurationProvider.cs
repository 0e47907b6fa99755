/*
 * Hands out the route configuration holding the service and web page addresses.
 */
namespace DeepL.Models.Routing;

public interface IRouteConfigurationProvider
{
    IRouteConfiguration RouteConfiguration { get; }
}
