/*
 * Compares the settings file's version string with the single supported value and warns the user
 * at most once per instance when they differ.
 */
using DeepL.ViewModels.Dialogs.Display;

namespace DeepL.ViewModels.Settings;

/// <summary>
/// The app reads settings files of version 1; another version is shown once in a message box.
/// </summary>
internal sealed class SettingsVersionChecker : ISettingsVersionChecker
{
    public const string SupportedVersion = "1";

    private readonly IDisplayMessageBox displayMessageBox;
    private bool isShown;

    public SettingsVersionChecker(IDisplayMessageBox displayMessageBox)
    {
        this.displayMessageBox = displayMessageBox;
    }

    public void CheckVersionAndShowDialog(string version)
    {
        // The comparison is exact and ordinal, so "1.0" or " 1" counts as unsupported; after the
        // dialog has been shown, later calls return at once.
        if (version == SupportedVersion || isShown)
        {
            return;
        }

        isShown = true;
        displayMessageBox.ShowDialog("Settings",
                                     $"The settings file has version {version}; this app reads version {SupportedVersion}.",
                                     [new MessageBoxButtonInfo("OK", MessageBoxButtonStyle.Primary, true, true, MessageBoxAnswer.Ok, "SettingsVersionOk")]);
    }
}
