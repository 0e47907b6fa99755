/*
 * How the installation was started; Unknown is the default value.
 */
namespace DeepL.Models.Statistics;

public enum InstallationSource
{
    Unknown,
    Other,
    Silent,
}
