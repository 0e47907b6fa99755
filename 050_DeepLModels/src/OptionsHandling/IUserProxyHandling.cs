using System.Reactive;

namespace DeepL.Models.OptionsHandling;

/// <summary>
/// The proxy server the user configured for the program's connections.
/// </summary>
public interface IUserProxyHandling
{
    IObservable<Unit> ObserveChange { get; }

    ProxyProtocolScheme ProtocolScheme { get; }

    /// <summary>
    /// True when a proxy is switched on and has a host and a valid port.
    /// </summary>
    bool AreSettingsApplyable();

    /// <summary>
    /// "host:port", or "scheme://host:port" with the scheme.
    /// </summary>
    string BuildProxyServerString(bool withScheme);
}
