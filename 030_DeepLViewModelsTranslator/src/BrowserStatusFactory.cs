/*
 * Implements IBrowserStatusFactory by passing each call straight to the matching static
 * BrowserStatus creator, so callers can get statuses through an interface.
 */
namespace DeepL.ViewModels.Translator
{
    /// <summary>
    /// Default implementation of the <see cref="IBrowserStatusFactory"/> interface.
    /// </summary>
    class BrowserStatusFactory : IBrowserStatusFactory
    {
        /// <inheritdoc />
        public BrowserStatus CreateWaiting(string url)
        {
            return BrowserStatus.CreateWaiting(url);
        }

        /// <inheritdoc />
        public BrowserStatus CreateActive(string url)
        {
            return BrowserStatus.CreateActive(url);
        }

        /// <inheritdoc />
        public BrowserStatus CreateError(string url, string details = null)
        {
            // A null details value is stored by BrowserStatus as an empty ErrorDetails.
            return BrowserStatus.CreateError(url, details);
        }
    }
}
