/*
 * Lists the stages of a document translation; Unspecified is the default value.
 */
namespace DeepL.ViewModels.DocumentTranslation;

public enum DocumentTranslationProgressState
{
    Unspecified,
    Pending,
    Translating,
    Done,
    Failed,
    Cancelled
}
