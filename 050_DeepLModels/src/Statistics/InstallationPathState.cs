/*
 * Whether the installation path is the default one, custom, or unknown.
 */
namespace DeepL.Models.Statistics;

public enum InstallationPathState
{
    Unknown,
    DefaultPath,
    CustomPath,
}
