namespace DeepL.Models.Account;

/// <summary>
/// The app's user agent with the OS version, sent with every HTTP request.
/// </summary>
public interface IDeepLUserAgentWithOS
{
    string WithOS { get; }
}
