namespace DeepL.ViewModels.App;

/// <summary>
/// The .NET versions installed on the machine.
/// </summary>
public interface IDotNetVersionSource
{
    /// <summary>
    /// The .NET Framework version; 0.0 when unknown.
    /// </summary>
    Version GetVersion();

    Version GetCoreAppVersionOverCli();

    Version? GetCoreVersionOverRegistry();

    Version GetCoreWindowsDesktopVersionOverCli();
}
