namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// This statistic is raised/set when the user downloaded a document (e. g. successfully translated document)
/// </summary>
public class DownloadStatistic : ViewTrackingStatistic
{
    #region Values and Properties

    public DownloadSource Source { get; }

    public string Filename { get; }

    /// <summary>
    /// The size of the file that was downloaded in bytes
    /// </summary>
    public long FileSizeInBytes { get; }

    /// <summary>
    /// Determines whether the saving of the file was successful or not
    /// </summary>
    public bool IsSuccess { get; }
    #endregion

    #region Constructor

    /// <summary>
    /// The view kind comes from the download source, so the two always agree.
    /// </summary>
    public DownloadStatistic(DownloadSource downloadSource, string filename, long sizeInBytes, bool isSuccess)
        : base(Map(downloadSource))
    {
        Source = downloadSource;
        Filename = filename;
        FileSizeInBytes = sizeInBytes;
        IsSuccess = isSuccess;
    }

    /// <summary>
    /// Text translator maps to Translator and document translation to DocumentTranslator; anything
    /// else gives Unspecified.
    /// </summary>
    private static ViewOpenedKind Map(DownloadSource source)
    {
        return source switch
        {
            DownloadSource.TextTranslator => ViewOpenedKind.Translator,
            DownloadSource.DocumentTranslation => ViewOpenedKind.DocumentTranslator,
            _ => ViewOpenedKind.Unspecified,
        };
    }

    #endregion

    #region Download Source Enumeration

    /// <summary>
    /// This contains all feature sources that lead to a download
    /// </summary>
    public enum DownloadSource
    {
        /// <summary>
        /// Unspecified maps to the Unspecified view kind.
        /// </summary>
        Unspecified,
        TextTranslator,
        DocumentTranslation
    }

    #endregion
}
