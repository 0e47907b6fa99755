namespace DeepL.ViewModels.Settings;

/// <summary>
/// Tells the user when the settings file is of a format this app does not read.
/// </summary>
public interface ISettingsVersionChecker
{
    void CheckVersionAndShowDialog(string version);
}
