namespace DeepL.Utilities.Logging
{
    /// <summary>
    /// Where the app's log files are.
    /// </summary>
    public interface ILogFileProvider
    {
        string LogDirectory { get; }
        string[] LogFileNames { get; }
    }
}
