namespace DeepL.ViewModels.Experiments;

/// <summary>
/// Experiment DNA-3240: saved translations as a tab of the main window.
/// </summary>
public interface IDna3240
{
    bool ShowSavedTranslationsAsTab { get; }
}
