namespace DeepL.Utilities.Blacklist
{
    /// <summary>
    /// Whether a shortcut from a process is taken.
    /// </summary>
    public enum ProcessBlacklistResult
    {
        Whitelisted,
        Blacklisted
    }
}
