using DeepL.Utilities.Url;

namespace DeepL.Models.Routing;

/// <summary>
/// The server addresses all routes and pages start from.
/// </summary>
public interface IUrlRootsConfig
{
    Uri Address { get; }

    Uri AlternateAddress { get; }

    string BrowserAuthentication { get; }

    Authentication ToAuthentication();
}
