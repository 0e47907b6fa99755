namespace DeepL.ViewModels.Registry;

/// <summary>
/// Opens the registry of the host (Windows).
/// </summary>
public interface IRegistryManager
{
    IRegistryKey? OpenRegistrySpaceKey(RegistrySpace registrySpace);
}
