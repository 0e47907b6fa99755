namespace DeepL.ViewModels.Settings;

/// <summary>
/// Tells the user when the settings' addresses and routes cannot be used.
/// </summary>
public interface IRouteConfigurationErrorChecker
{
    void CheckRouteConfigurationsAndShowDialog();
}
