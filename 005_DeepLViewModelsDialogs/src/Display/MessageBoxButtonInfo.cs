namespace DeepL.ViewModels.Dialogs.Display;

/// <summary>
/// One button of a message box and the answer it gives.
/// </summary>
public record MessageBoxButtonInfo(
    string Text,
    MessageBoxButtonStyle Style,
    bool IsCancel,
    bool IsDefault,
    MessageBoxAnswer AnswerWhenSelected,
    string AutomationId);
