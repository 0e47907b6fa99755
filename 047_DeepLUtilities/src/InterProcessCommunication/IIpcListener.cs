namespace DeepL.Utilities.Ipc
{
    /// <summary>
    /// Receives the command lines that later starts of the app forward to the running one.
    /// </summary>
    public interface IIpcListener
    {
        /// <summary>
        /// Called once at start.
        /// </summary>
        void StartListening();
    }
}
