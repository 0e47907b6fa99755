using System.Collections.ObjectModel;
using System.Windows;

namespace DeepL.Views.Ui.Themes;

/// <summary>
/// The app's resources (themes, styles) by name.
/// </summary>
public interface IAppResourcesProvider
{
    Collection<ResourceDictionary> ResourceDictionaries { get; }

    T FindResourceByName<T>(string resourceName);
}
