namespace DeepL.ViewModels.MainWindow;

/// <summary>
/// Whether the translator shortcut may be used by the current user.
/// </summary>
public interface ITranslatorShortcutUsageSpecification
{
    bool IsAllowed();
}
