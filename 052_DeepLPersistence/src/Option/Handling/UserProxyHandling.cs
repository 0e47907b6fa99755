using System.Reactive;
using System.Reactive.Linq;
using DeepL.Models.OptionsHandling;
using DeepL.Persistence.Option.Entities;
using DeepL.Utilities.DI;

namespace DeepL.Persistence.Option.Handling;

/// <summary>
/// The proxy as stored in the options file.
/// </summary>
internal sealed class UserProxyHandling : IUserProxyHandling, IContainerInstance
{
    private readonly IRepository<Options> repository;

    private Options Options => repository.Entity;

    public UserProxyHandling(IRepository<Options> repository) => this.repository = repository;

    /// <summary>
    /// The proxy is read from the options file at start; nothing in the program changes it while
    /// running, so this never emits.
    /// </summary>
    public IObservable<Unit> ObserveChange => Observable.Never<Unit>();

    public ProxyProtocolScheme ProtocolScheme => Options.ProxyProtocolScheme;

    public bool AreSettingsApplyable()
        => Options.UseProxy && !string.IsNullOrWhiteSpace(Options.ProxyHost) && Options.ProxyPort is > 0 and <= 65535;

    /// <summary>
    /// E.g. "proxy.example:3128", or "http://proxy.example:3128" with the scheme.
    /// </summary>
    public string BuildProxyServerString(bool withScheme)
    {
        var hostAndPort = $"{Options.ProxyHost.Trim()}:{Options.ProxyPort}";
        return withScheme ? $"{Options.ProxyProtocolScheme.ToString().ToLowerInvariant()}://{hostAndPort}" : hostAndPort;
    }
}
