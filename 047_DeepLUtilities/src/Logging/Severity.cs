namespace DeepL.Utilities.Logging
{
    /// <summary>
    /// Level of a log message.
    /// </summary>
    public enum Severity
    {
        Debug,
        Info,
        Warning,
        Error
    }
}
