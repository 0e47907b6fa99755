namespace DeepL.Utilities.Blacklist
{
    /// <summary>
    /// Tells whether a shortcut pressed in a process is taken.
    /// </summary>
    public interface IProcessBlacklistHandling
    {
        ProcessBlacklistResult Check(ProcessInfo processInfo);
    }
}
