namespace DeepL.Models.Oidc.Api;

/// <summary>
/// Tells whether a sign-in is under way.
/// </summary>
public interface IOidcBusyIndicator
{
    bool IsBusy { get; }
}
