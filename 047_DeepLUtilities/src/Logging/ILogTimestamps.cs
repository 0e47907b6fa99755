namespace DeepL.Utilities.Logging
{
    /// <summary>
    /// Writes named start-up milestones to the log with the time since the process started.
    /// </summary>
    public interface ILogTimestamps
    {
        void LogTimestamp(string name);
    }
}
