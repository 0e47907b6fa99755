namespace DeepL.Views.Ui.Themes;

/// <summary>
/// The app's resources (brushes, styles, …) by their key.
/// </summary>
public interface IAppResourcesProvider
{
    /// <summary>
    /// Default of T when there is no resource of that key and type.
    /// </summary>
    T FindResourceByName<T>(string resourceName);
}
