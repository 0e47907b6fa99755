namespace DeepL.ViewModels.Dialogs.Display;

public interface IMessageBoxButtonInfoFactory
{
    /// <summary>
    /// An OK button (the default) and a Cancel button.
    /// </summary>
    IReadOnlyList<MessageBoxButtonInfo> CreateOkWithCancel();
}
