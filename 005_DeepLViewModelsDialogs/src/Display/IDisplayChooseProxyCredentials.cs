namespace DeepL.ViewModels.Dialogs.Display;

public interface IDisplayChooseProxyCredentials
{
    /// <summary>
    /// Asks for the user name and password of the proxy; null when cancelled.
    /// </summary>
    ChosenCredentials? Show(string proxyHost);
}
