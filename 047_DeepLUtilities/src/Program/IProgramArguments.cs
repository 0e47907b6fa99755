namespace DeepL.Utilities.Program
{
    /// <summary>
    /// What the command line asks of this start.
    /// </summary>
    public interface IProgramArguments
    {
        /// <summary>
        /// The first argument, taken as a file to translate.
        /// </summary>
        string FileName { get; }

        bool IsFileNameValid { get; }

        bool IsMinimized { get; }

        bool IsMaximized { get; }

        /// <summary>
        /// A start at login (not by the user).
        /// </summary>
        bool IsAutoStart { get; }

        /// <summary>
        /// A run of the removal (uninstall), not of the app.
        /// </summary>
        bool IsUninstall { get; }

        bool HasNmHostMessage { get; }

        /// <summary>
        /// The message of the browser extension's native messaging host; empty when there is none.
        /// </summary>
        string NmHostMessage { get; }
    }
}
