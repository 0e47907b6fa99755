namespace DeepL.ViewModels.Installer;

/// <summary>
/// Whether the restarted program asks for administrative rights.
/// </summary>
public enum RestartAdminMode
{
    DoNotRestartAsAdmin,
    RestartAsAdmin,
}
