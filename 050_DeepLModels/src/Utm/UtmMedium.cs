namespace DeepL.Models.Utm;

/// <summary>
/// The medium a link out of the app is tagged with.
/// </summary>
public enum UtmMedium
{
    App,
    Product,
    WindowsApp
}
