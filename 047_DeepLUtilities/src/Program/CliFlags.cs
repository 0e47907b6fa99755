namespace DeepL.Utilities.Program
{
    /// <summary>
    /// The command line flags of the app; matched ignoring case and surrounding spaces.
    /// </summary>
    public static class CliFlags
    {
        public const string MinimizedCliFlag = "--minimized";
        public const string MaximizedCliFlag = "--maximized";
        public const string OnRemovalCliFlag = "--on-removal";

        /// <summary>
        /// Followed by the native messaging host message as the next argument.
        /// </summary>
        public const string NmHostMessageCliFlag = "--nm-host-message";
    }
}
