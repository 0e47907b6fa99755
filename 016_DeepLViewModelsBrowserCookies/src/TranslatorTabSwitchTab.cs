namespace DeepL.ViewModels.Browser;

/// <summary>
/// A main window tab as the web pages know it.
/// </summary>
public enum TranslatorTabSwitchTab
{
    None,
    Translator,
    DocumentTranslator,
    History,
    Write,
    ImageTranslator
}
