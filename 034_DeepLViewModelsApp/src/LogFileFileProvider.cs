using System.IO;
using System.Linq;
using DeepL.Utilities.DI;
using DeepL.Utilities.FileSystem;
using DeepL.Utilities.Logging;

namespace DeepL.ViewModels.App;

[Singleton]
internal class LogFileFileProvider : ILogFileProvider, IContainerInstance
{
    /// <summary>
    /// Joined under the company folder in roaming application data, so every user gets a separate
    /// log location.
    /// </summary>
    private const string logDirectory = "logs";
    private const string companyFolderName = "DeepL_SE";
    private readonly IFileSystem fileSystem;

    /// <summary>
    /// The directory in which the log files are supposed to be. Log files might not exist, yet.
    /// </summary>
    public string LogDirectory => Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), companyFolderName, logDirectory);

    /// <summary>
    /// Names of the existing log files, ordered by creation date in ascending order by the logger.
    /// </summary>
    public string[] LogFileNames => DetermineLogFileNames();

    public LogFileFileProvider(IFileSystem fileSystem) => this.fileSystem = fileSystem;

    /// <summary>
    /// Recomputed on every read of LogFileNames, so files created or deleted since the last call
    /// are reflected. Only names starting with "deepl" and ending ".log" count, case-sensitively
    /// under the default string comparison. Sorting uses FileInfo.CreationTime read from disk, not
    /// the file name.
    /// </summary>
    private string[] DetermineLogFileNames() =>
        fileSystem.GetDirectoryFiles(LogDirectory)
            .Select(filename => new FileInfo(filename))
            .Where(fileInfo => fileInfo.Name.StartsWith("deepl"))
            .Where(fileInfo => fileInfo.Name.EndsWith(".log"))
            .OrderBy(fileInfo => fileInfo.CreationTime)
            .Select(fileInfo => fileInfo.FullName).ToArray();
}
