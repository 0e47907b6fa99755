using System;

namespace DeepL.ViewModels.Translator
{
    /// <summary>
    /// Provides the BrowserStatus that describes the status in a thread-safe manner.
    /// </summary>
    public class BrowserStatusChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="status">The status this instance corresponds to.</param>
        public BrowserStatusChangedEventArgs(BrowserStatus status)
        {
            // The status is immutable, so handlers on different threads can read the same instance
            // without copying it.
            Status = status;
        }

        /// <summary>
        /// The state in which the web content is currently in.
        /// </summary>
        public BrowserStatus Status { get; }
    }
}
