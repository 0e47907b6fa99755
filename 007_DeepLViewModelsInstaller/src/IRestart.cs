namespace DeepL.ViewModels.Installer;

public interface IRestart
{
    /// <summary>
    /// Closes the program and starts it again.
    /// </summary>
    void Restart(RestartAdminMode restartAdminMode = RestartAdminMode.DoNotRestartAsAdmin);

    /// <summary>
    /// The older form: asAdmin asks for administrative rights.
    /// </summary>
    void Restart(bool asAdmin) => Restart(asAdmin ? RestartAdminMode.RestartAsAdmin : RestartAdminMode.DoNotRestartAsAdmin);
}
