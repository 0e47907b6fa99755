namespace DeepL.ViewModels.Registry;

/// <summary>
/// The registry hives the app reads.
/// </summary>
public enum RegistrySpace
{
    LocalMachine,
    CurrentUser,
}
