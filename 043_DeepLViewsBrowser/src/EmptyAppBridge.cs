using DeepL.ViewModels.Translator;

namespace DeepL.Views.Browser;

/// <summary>
/// The bridge of a page that calls nothing in the app: nothing is bound.
/// </summary>
public sealed class EmptyAppBridge : IJavascriptBridge
{
    public string BoundObjectName => string.Empty;

    public void BindToBrowser(IBrowserOwner browserWindow)
    {
    }
}
