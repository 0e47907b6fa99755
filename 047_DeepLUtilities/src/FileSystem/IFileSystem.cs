/*
 * The file system checks and changes the app makes; FileSystem implements it on System.IO.
 */
namespace DeepL.Utilities.FileSystem
{
    /// <summary>
    /// The file system operations the app uses.
    /// </summary>
    public interface IFileSystem
    {
        bool IsFileExists(string path);
        bool IsDirectoryExists(string path);
        /// <summary>
        /// Probed by creating a temporary file, not by reading permissions.
        /// </summary>
        bool IsDirectoryWritable(string path);
        long GetFileSizeBytes(string path);
        string[] GetDirectoryFiles(string path);
        void CreateDirectory(string path);
        void DeleteDirectoryContents(string path, bool deleteDirectory);
    }
}
