namespace DeepL.Models.App;

/// <summary>
/// What the program tells servers and statistics about itself.
/// </summary>
public interface IAppInfo
{
    string AppName { get; }

    Version Version { get; }

    /// <summary>
    /// The full version text, e.g. "1.2.3-beta+abc".
    /// </summary>
    string SemanticVersion { get; }

    string OsVersion { get; }

    /// <summary>
    /// The same as OsVersion, under the name the user agent reads.
    /// </summary>
    string OSVersion { get; }

    /// <summary>
    /// The version of the .NET runtime the program runs on.
    /// </summary>
    Version EnvironmentVersion { get; }

    /// <summary>
    /// Identifies this installation; the same on every start.
    /// </summary>
    Guid InstanceId { get; }
}
