using System;
using System.IO;
using DeepL.Utilities.DI;
using DeepL.Utilities.Environment;

namespace DeepL.Utilities.UiTest
{
    /// <summary>
    /// A UI test is active when the environment variable UITEST_DATA_DIRECTORY names the test's data
    /// directory; it is read once, when the app starts.
    /// </summary>
    internal sealed class UiTestManager : IUiTestManager, IContainerInstance
    {
        private const string DataDirectoryVariable = "UITEST_DATA_DIRECTORY";

        public UiTestManager(IEnvironmentVariableManager environmentVariableManager)
        {
            DataDirectory = environmentVariableManager.GetEnvironmentVariable(DataDirectoryVariable) ?? string.Empty;
        }

        public bool IsUiTestActive => DataDirectory.Length > 0;

        public string DataDirectory { get; }

        public void AppendFile(string path, string text)
        {
            if (IsUiTestActive)
            {
                File.AppendAllLines(InDataDirectory(path), new[] { text });
            }
        }

        public void TouchFile(string path)
        {
            if (IsUiTestActive)
            {
                var fullPath = InDataDirectory(path);
                File.AppendAllText(fullPath, string.Empty);
                File.SetLastWriteTimeUtc(fullPath, DateTime.UtcNow);
            }
        }

        public void DeleteFile(string path)
        {
            if (IsUiTestActive)
            {
                File.Delete(InDataDirectory(path));
            }
        }

        // A full path stays as it is.
        private string InDataDirectory(string path) => Path.Combine(DataDirectory, path);
    }
}
