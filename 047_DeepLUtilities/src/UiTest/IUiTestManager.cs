namespace DeepL.Utilities.UiTest
{
    /// <summary>
    /// Files the app leaves for UI tests in their data directory. Outside a UI test the file
    /// methods do nothing.
    /// </summary>
    public interface IUiTestManager
    {
        bool IsUiTestActive { get; }
        string DataDirectory { get; }

        /// <summary>
        /// Appends the text as a line to the file (a name in the data directory or a full path).
        /// </summary>
        void AppendFile(string path, string text);

        /// <summary>
        /// Creates the file if it is missing, else updates its write time.
        /// </summary>
        void TouchFile(string path);

        void DeleteFile(string path);
    }
}
