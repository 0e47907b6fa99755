namespace DeepL.ViewModels.Dialogs.Display;

public interface IMessageBoxButtonInfoFactory
{
    /// <summary>
    /// An OK button (the default) and a Cancel button.
    /// </summary>
    IReadOnlyList<MessageBoxButtonInfo> CreateOkWithCancel();

    /// <summary>
    /// An OK button alone (the default, and the answer of Escape).
    /// </summary>
    IReadOnlyList<MessageBoxButtonInfo> CreateOk();
}
