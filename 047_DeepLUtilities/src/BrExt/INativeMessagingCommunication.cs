namespace DeepL.Utilities.BrExt
{
    /// <summary>
    /// The app's side of the browser extension's native messaging.
    /// </summary>
    public interface INativeMessagingCommunication
    {
        /// <summary>
        /// Handles a message the native messaging host handed over (on the command line).
        /// </summary>
        void ProcessReceivedMessage(string message);
    }
}
