namespace DeepL.Models.Tooling;

/// <summary>
///     A way to choose what version of a tooling service to use.
/// </summary>
public enum ToolingServiceType
{
    /// <summary>
    ///     Use the tooling API client.
    /// </summary>
    ToolingApi,
    /// <summary>
    ///     Use the interactive text client.
    /// </summary>
    ItaOneShot
}
