/*
 * Writes a record only when DamagedInstallationGuard.Diagnose finds a load failure in the
 * exception chain that counts as inside the app folder.
 */
using System.IO;
using DeepL.Models.App;
using DeepL.Utilities.Logging;

namespace DeepL.Utilities.Integrity
{
    /// <summary>
    /// Records a damaged assembly as a line (app version, file, exception type) in
    /// damaged-installation.txt beside the options file (the app's data folder).
    /// </summary>
    internal sealed class DamagedStoreDiagnosis : IDamagedStoreDiagnosis
    {
        private const string fileName = "damaged-installation.txt";

        private readonly IAppSpecificPaths appSpecificPaths;
        private readonly ILogger logger;

        public DamagedStoreDiagnosis(IAppSpecificPaths appSpecificPaths, ILogger logger)
        {
            this.appSpecificPaths = appSpecificPaths;
            this.logger = logger;
        }

        public bool RecordIfDamagedAssembly(Exception? exception, Version? appVersion)
        {
            // A null exception, a chain without a load-type exception, or a rooted path outside
            // the app's base directory yields false and writes nothing.
            if (DamagedInstallationGuard.Diagnose(exception) is not { IsInAppFolder: true } diagnosis)
            {
                return false;
            }

            // Appends one tab-separated line per call, so repeated crashes add lines; a null
            // version or file name leaves its field empty.
            File.AppendAllText(Path.Combine(Path.GetDirectoryName(appSpecificPaths.OptionsFile)!, fileName),
                               $"{appVersion}\t{diagnosis.FileName}\t{diagnosis.Exception.GetType().Name}{System.Environment.NewLine}");
            logger.Warning("Recorded damaged assembly {FileName}", diagnosis.FileName ?? "<unknown>");
            return true;
        }
    }
}
