namespace DeepL.Utilities.Integrity
{
    /// <summary>
    /// Remembers a crash caused by a damaged file of the installation, so that the next start can
    /// offer the repair.
    /// </summary>
    public interface IDamagedStoreDiagnosis
    {
        /// <summary>
        /// Returns true when the exception is a damaged assembly of the app and it was recorded.
        /// </summary>
        bool RecordIfDamagedAssembly(Exception? exception, Version? appVersion);
    }
}
