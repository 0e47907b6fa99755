using DeepL.Models.Statistics;
using System.Globalization;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// Contains the statistic of a document translation in the Document Translator.
/// </summary>
public sealed class DocumentTranslationStatistic : ViewTrackingStatistic
{
    public DocumentTranslationStatisticKind Kind { get; }
    public DocumentTranslationStatisticData Data { get; }

    /// <summary>
    /// A null data argument is replaced with the shared empty instance, so Data is never null.
    /// </summary>
    public DocumentTranslationStatistic(DocumentTranslationStatisticKind kind, ViewOpenedKind viewOpenedKind, DocumentTranslationStatisticData data = null)
        : base(viewOpenedKind)
    {
        Kind = kind;
        // None is a single shared instance used by every statistic made without data.
        Data = data ?? DocumentTranslationStatisticData.None;
    }
}

/// <summary>
/// Contains additional data that is sent along with the document translation statistic.
/// </summary>
public sealed class DocumentTranslationStatisticData
{
    public string FileType { get; }
    public CultureInfo TargetLanguage { get; }
    public DocumentTranslationStatisticErrorKind? Error { get; }
    /// <summary>
    /// This should contain the error code that the ProxyAPI communicated
    /// </summary>
    public string DetailedErrorCode { get; }
    /// <summary>
    /// The file size of the document in bytes.
    /// </summary>
    public long? FileSizeBytes { get; }
    public int? TranslatedCharacterCount { get; }
    public int? ElapsedTranslationTimeMillis { get; }
    public DocTransStatisticFormality? Formality { get; }
    public DocumentTranslationGlossaryChoice? GlossaryChoice { get; }

    public DocumentTranslationStatisticData(string fileType = null, CultureInfo targetLanguage = null, DocumentTranslationStatisticErrorKind? error = null,
        long? fileSizeBytes = null, int? translatedCharacterCount = null, int? elapsedTranslationTimeMillis = null,
        DocTransStatisticFormality? formality = null, DocumentTranslationGlossaryChoice? glossaryChoice = null, string detailedErrorCode = null)
    {
        // A null file type becomes an empty string; the other optional values stay null.
        FileType = fileType ?? "";
        TargetLanguage = targetLanguage;
        Error = error;
        FileSizeBytes = fileSizeBytes;
        TranslatedCharacterCount = translatedCharacterCount;
        ElapsedTranslationTimeMillis = elapsedTranslationTimeMillis;
        Formality = formality;
        GlossaryChoice = glossaryChoice;
        // Holds the error code the proxy API returned, when there is one.
        DetailedErrorCode = detailedErrorCode;
    }

    /// <summary>
    /// Built with every value unset: an empty file type and null for all the rest.
    /// </summary>
    public static DocumentTranslationStatisticData None { get; } = new DocumentTranslationStatisticData();
}
