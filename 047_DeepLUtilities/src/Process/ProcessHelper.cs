/*
 * Hands URLs, folders and files to the operating system shell, which opens each with its default
 * handler. Before opening a folder or file, it checks through the file-system abstraction that the
 * target exists.
 */
using System;
using System.Diagnostics;
using DeepL.Utilities.FileSystem;
using DeepL.Utilities.Logging;

namespace DeepL.Utilities.Process
{
    /// <summary>
    /// Every method here swallows failures (they are only logged), so callers get no signal when
    /// nothing opens.
    /// </summary>
    public class ProcessHelper : IProcessHelper
    {
        private readonly IFileSystem fileSystem;
        private readonly ILogger logger;

        public ProcessHelper(IFileSystem fileSystem, ILogger logger)
        {
            this.fileSystem = fileSystem;
            this.logger = logger;
        }

        public void OpenExternalWebsite(Uri uri)
        {
            try
            {
                // AbsoluteUri throws InvalidOperationException for a relative Uri, and this catch
                // logs that case, since Open only guards process start.
                Open(uri.AbsoluteUri);
            }
            catch (Exception exception)
            {
                logger.Warning("Could not open website: {Exception}", exception);
            }
        }

        public void OpenFolder(string directory)
        {
            // A missing folder is skipped without any log entry, and the same holds for a missing
            // file.
            if (fileSystem.IsDirectoryExists(directory))
            {
                Open(directory);
            }
        }

        public void OpenFile(string file)
        {
            if (fileSystem.IsFileExists(file))
            {
                Open(file);
            }
        }

        public void Open(string target)
        {
            try
            {
                // UseShellExecute lets a URL, folder or document open in its default application.
                // On .NET Core it defaults to false, and non-executable targets then fail to
                // start.
                System.Diagnostics.Process.Start(new ProcessStartInfo(target) { UseShellExecute = true });
            }
            catch (Exception exception)
            {
                logger.Warning("Could not open {Target}: {Exception}", target, exception);
            }
        }
    }
}
