namespace DeepL.ViewModels.Installer;

/// <summary>
/// Keeps whether the program starts with Windows.
/// </summary>
public interface IAutoRunRepository
{
}
