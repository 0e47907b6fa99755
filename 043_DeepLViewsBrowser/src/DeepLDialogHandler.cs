using CefSharp;
using DeepL.Utilities.Logging;

namespace DeepL.Views.Browser;

/// <summary>
/// Page dialogs (alert, confirm, prompt) are not shown in the app: they are logged and suppressed.
/// </summary>
internal class DeepLDialogHandler : IDeepLDialogHandler
{
    private readonly ILogger logger;

    public DeepLDialogHandler(ILogger logger)
    {
        this.logger = logger;
    }

    public bool OnJSDialog(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, CefJsDialogType dialogType,
        string messageText, string defaultPromptText, IJsDialogCallback callback, ref bool suppressMessage)
    {
        logger.Debug("Suppressed {DialogType} dialog of {Url}: {Message}", dialogType, originUrl, messageText);
        suppressMessage = true;
        return false;
    }
}
