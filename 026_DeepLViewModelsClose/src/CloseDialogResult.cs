/*
 * Couples a close answer with the SaveChoice flag set when answering.
 */
namespace DeepL.ViewModels.Close;

public record CloseDialogResult(CloseDialogAnswer Answer, bool SaveChoice);
