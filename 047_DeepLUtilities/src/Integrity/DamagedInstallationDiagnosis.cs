namespace DeepL.Utilities.Integrity
{
    /// <summary>
    /// What a failed start-up step tells about the installation: the file that could not be loaded
    /// (if one is named), whether it lies in the app's folder, and the exception.
    /// </summary>
    public sealed record DamagedInstallationDiagnosis(Exception Exception, string? FileName, bool IsInAppFolder, bool IsBadImageFormat);
}
