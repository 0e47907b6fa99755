namespace DeepL.Views
{
    /// <summary>
    /// Closes the app (statistics flushed first).
    /// </summary>
    public interface IShutdown
    {
        bool IsShuttingDownApplication { get; }

        void ShutdownApplication();
    }
}
