using System.IO;
using DeepL.Utilities.Logging;

namespace DeepL.Utilities.Integrity
{
    /// <summary>
    /// Runs a start-up step; when it fails because a file of the app cannot be loaded (a damaged
    /// installation), the repair is offered instead of a crash: the failure is logged, the step
    /// reports itself intercepted and the app closes, so the next start (or a reinstall) repairs it.
    /// Any other failure is thrown on.
    /// </summary>
    public sealed class DamagedInstallationGuard
    {
        /// <summary>
        /// How long a running app waits for the user's answer to the repair prompt.
        /// </summary>
        public static readonly TimeSpan RunningAppPromptTimeout = TimeSpan.FromSeconds(30);

        private readonly ILogger logger;
        private readonly bool isMinimized;
        private readonly TimeSpan promptTimeout;

        public DamagedInstallationGuard(ILogger logger, bool isMinimized, TimeSpan promptTimeout)
        {
            this.logger = logger;
            this.isMinimized = isMinimized;
            this.promptTimeout = promptTimeout;
        }

        /// <summary>
        /// Returns true when the step failed on a damaged installation and the app must close.
        /// </summary>
        public bool RunOrOfferRepair(Action step, Func<DamagedInstallationDiagnosis, bool>? isRepairable = null)
        {
            try
            {
                step();
                return false;
            }
            catch (Exception exception) when (Diagnose(exception) is { } diagnosis && (isRepairable ?? IsDamaged)(diagnosis))
            {
                logger.Error(exception,
                             "Damaged installation: {FileName} could not be loaded; repair offered (minimized start: {IsMinimized}, prompt timeout {Timeout})",
                             diagnosis.FileName ?? "<unknown>", isMinimized, promptTimeout);
                return true;
            }
        }

        /// <summary>
        /// Repairable unless the failure is a bad image format of a file outside the given folder
        /// (e.g. WPF's own in the shared runtime) or of an unnamed file.
        /// </summary>
        public static Func<DamagedInstallationDiagnosis, bool> ExceptUnrootedBadImageFormatOutsideStore(string? folder) =>
            diagnosis => IsDamaged(diagnosis)
                         && !(diagnosis.IsBadImageFormat
                              && (diagnosis.FileName is null
                                  || folder is null
                                  || !Path.GetFullPath(diagnosis.FileName).StartsWith(folder, StringComparison.OrdinalIgnoreCase)));

        private static bool IsDamaged(DamagedInstallationDiagnosis diagnosis) => diagnosis.IsInAppFolder;

        internal static DamagedInstallationDiagnosis? Diagnose(Exception? exception)
        {
            for (var current = exception; current is not null; current = current.InnerException)
            {
                var fileName = current switch
                {
                    FileNotFoundException notFound => notFound.FileName,
                    FileLoadException load => load.FileName,
                    BadImageFormatException badImage => badImage.FileName,
                    DllNotFoundException => null,
                    _ => string.Empty,
                };
                if (fileName == string.Empty)
                {
                    continue;
                }

                var path = fileName is not null && Path.IsPathRooted(fileName) ? fileName : null;
                var isInAppFolder = path is null || path.StartsWith(AppContext.BaseDirectory, StringComparison.OrdinalIgnoreCase);
                return new DamagedInstallationDiagnosis(current, fileName, isInAppFolder, current is BadImageFormatException);
            }

            return null;
        }
    }
}
