/*
 * Immutable record of a detected PDF's character count, page count and OCR languages, tagged with
 * ViewOpenedKind.Translator.
 */
using System.Globalization;

namespace DeepL.Models.Statistics.Domain;

public class PdfDetectionStatistic : ViewTrackingStatistic
{
    public int CharacterCount { get; }
    public int PageCount { get; }
    public IEnumerable<CultureInfo> OcrLanguages { get; }

    public PdfDetectionStatistic(
        int charCount,
        int pageCount,
        IEnumerable<CultureInfo> ocrLanguages)
        : base(ViewOpenedKind.Translator)
    {
        this.CharacterCount = charCount;
        this.PageCount = pageCount;
        // Stores the given sequence reference as is, so a lazy sequence is enumerated again on
        // each read.
        this.OcrLanguages = ocrLanguages;
    }
}
