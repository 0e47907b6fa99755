namespace DeepL.Models.Routing;

/// <summary>
/// Which server the settings point at.
/// </summary>
public interface IServerInformation
{
    string Server { get; }
    bool IsLive { get; }
    bool IsTest { get; }
}
