/*
 * Declares creation of waiting, active and error browser statuses for a URL.
 */
namespace DeepL.ViewModels.Translator
{
    public interface IBrowserStatusFactory
    {
        BrowserStatus CreateWaiting(string url);
        BrowserStatus CreateActive(string url);
        BrowserStatus CreateError(string url, string? details = null);
    }
}
