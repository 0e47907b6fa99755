/*
 * Both Routes and RouteConfiguration return the one injected instance, so users of either
 * interface see the same addresses.
 */
using DeepL.Models.Routing;
using DeepL.Utilities.DI;

namespace DeepL.ViewModels.Routing;

/// <summary>
/// Hands out the one route configuration.
/// </summary>
internal sealed class Router : IRouter, IRouteConfigurationProvider, IContainerInstance
{
    public Router(IRouteConfiguration routeConfiguration) => Routes = routeConfiguration;

    public IRouteConfiguration Routes { get; }

    public IRouteConfiguration RouteConfiguration => Routes;
}
