/*
 * Lists the action a document row's button offers; Unspecified is the default value.
 */
namespace DeepL.ViewModels.DocumentTranslation;

public enum DocumentTranslationButtonState
{
    Unspecified,
    Cancel,
    Open,
    Remove,
    Retry,
    Ok
}
