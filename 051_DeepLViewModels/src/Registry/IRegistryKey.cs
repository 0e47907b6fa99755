namespace DeepL.ViewModels.Registry;

/// <summary>
/// An open registry key; null when a sub key is missing.
/// </summary>
public interface IRegistryKey
{
    IRegistryKey? OpenSubKey(string name);

    object? GetValue(string name);
}
