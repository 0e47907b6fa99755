using System;
using System.IO;
using DeepL.Utilities.DI;

namespace DeepL.Utilities.FileSystem
{
    /// <summary>
    /// IFileSystem on System.IO.
    /// </summary>
    internal sealed class FileSystem : IFileSystem, IContainerInstance
    {
        public bool IsFileExists(string path) => File.Exists(path);

        public bool IsDirectoryExists(string path) => Directory.Exists(path);

        /// <summary>
        /// Tries to create and delete a file in the directory; false if that fails.
        /// </summary>
        public bool IsDirectoryWritable(string path)
        {
            try
            {
                File.Create(Path.Combine(path, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose).Dispose();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public long GetFileSizeBytes(string path) => new FileInfo(path).Length;

        /// <summary>
        /// The full paths of the files directly in the directory; none if it does not exist.
        /// </summary>
        public string[] GetDirectoryFiles(string path) => Directory.Exists(path) ? Directory.GetFiles(path) : Array.Empty<string>();

        public void CreateDirectory(string path) => Directory.CreateDirectory(path);

        /// <summary>
        /// Deletes every file and subdirectory in the directory, and the directory itself if asked.
        /// </summary>
        public void DeleteDirectoryContents(string path, bool deleteDirectory)
        {
            var directory = new DirectoryInfo(path);
            foreach (var file in directory.EnumerateFiles())
            {
                file.Delete();
            }

            foreach (var subdirectory in directory.EnumerateDirectories())
            {
                subdirectory.Delete(true);
            }

            if (deleteDirectory)
            {
                directory.Delete();
            }
        }
    }
}
