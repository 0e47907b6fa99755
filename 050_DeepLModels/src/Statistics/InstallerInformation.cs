/*
 * Installer details filled by enrichers: path kind, autorun, and the mode and source of
 * installation.
 */
namespace DeepL.Models.Statistics;

public sealed class InstallerInformation
{
    public InstallationPathState InstallationPath { get; set; }

    public bool IsAutorunEnabled { get; set; }

    public InstallationMode InstallationMode { get; set; }

    public InstallationSource InstallationSource { get; set; }
}
