/*
 * Gives the routes, from which page and service addresses are read.
 */
namespace DeepL.Models.Routing;

public interface IRouter
{
    IRouteConfiguration Routes { get; }
}
