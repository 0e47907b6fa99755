using DeepL.Utilities.Url;

namespace DeepL.Models.Routing;

/// <summary>
/// The root that relative page addresses are joined to.
/// </summary>
public interface IBaseRouteConfiguration
{
    IUrl BaseUrl { get; }
}
