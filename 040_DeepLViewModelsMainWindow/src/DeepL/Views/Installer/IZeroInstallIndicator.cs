/*
 * Declares one read-only flag that tells whether the application runs as a zero-install.
 */
namespace DeepL.Views.Installer
{
    public interface IZeroInstallIndicator
    {
        bool IsZeroInstall { get; }
    }
}
