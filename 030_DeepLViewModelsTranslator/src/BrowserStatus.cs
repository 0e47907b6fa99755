namespace DeepL.ViewModels.Translator
{
    /// <summary>
    /// Describes the current browser status. Used when this state pertains to a specific web content.
    /// </summary>
    public class BrowserStatus
    {
        /// <summary>
        /// Creates a status for an "waiting" state.
        /// </summary>
        /// <param name="url">The url for which the <see cref="BrowserStatus"/> instance should be created.</param>
        /// <returns>A browser status pertaining to the given web content in an "waiting" state.</returns>
        public static BrowserStatus CreateWaiting(string url)
        {
            // Exactly one of the three flags is set by each factory: waiting here, active and
            // error below. Code that checks one flag may rely on the other two being false.
            return new BrowserStatus(url, false, false, true);
        }

        /// <summary>
        /// Creates a status for an "active" state.
        /// </summary>
        /// <param name="url">The url for which the <see cref="BrowserStatus"/> instance should be created.</param>
        /// <returns>A browser status pertaining to the given web content in an "active" state.</returns>
        public static BrowserStatus CreateActive(string url)
        {
            // Active means the content finished loading, so waiting and error are both cleared.
            return new BrowserStatus(url, true, false, false);
        }

        /// <summary>
        /// Creates a status for an "error" state.
        /// </summary>
        /// <param name="url">The url for which the <see cref="BrowserStatus" /> instance should be created.</param>
        /// <param name="details">Evtl. some details about the error.</param>
        /// <returns>A browser status pertaining to the given web content in an "error" state.</returns>
        public static BrowserStatus CreateError(string url, string details = null)
        {
            // Error status is the only one that carries details; a null details value still ends
            // up as an empty string.
            return new BrowserStatus(url, false, true, false, details);
        }

        /// <summary>
        /// Instances should not be created from external code. Use one of the static methods to create a new instance.
        /// </summary>
        private BrowserStatus(string url, bool isActive, bool hasError, bool isWaiting, string errorDetails = null)
        {
            // Url is kept with the flags so a receiver can discard a status that refers to content
            // no longer shown, e.g. a late error for a page that has been replaced.
            Url = url;
            IsActive = isActive;
            HasError = hasError;
            IsWaiting = isWaiting;
            // ErrorDetails is never null, so callers can display or compare it without a null
            // check; for waiting and active it is always empty.
            ErrorDetails = errorDetails ?? string.Empty;
        }

        /// <summary>
        /// Whether an error occurred when loading web content.
        /// </summary>
        public bool HasError { get; }

        /// <summary>
        /// Whether the web content is active (loaded, displayed, etc.).
        /// </summary>
        public bool IsActive { get; }

        /// <summary>
        /// Whether the web content is still loading.
        /// </summary>
        public bool IsWaiting { get; }

        /// <summary>
        /// The url this status is about. Relevant mostly when using this information in multi-threaded scenarios to
        /// make sure the status is acted upon in a thread-safe way, or that the content this status is about is what
        /// is e.g. displayed.
        /// </summary>
        public string Url { get; }

        /// <summary>
        /// In case <see cref="HasError"/> is true, also describes the reason for that.
        /// </summary>
        public string ErrorDetails { get; }
    }
}
