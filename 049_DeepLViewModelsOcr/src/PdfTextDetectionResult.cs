/*
 * Holds the immutable outcome of one PDF text detection. A success carries the texts, the page
 * count and the languages used. A failure or a cancellation carries only the filename, with empty
 * lists and zero pages.
 */
using System.Collections.Generic;
using System.Globalization;

namespace DeepL.ViewModels.Ocr;

public sealed class PdfTextDetectionResult
{
    public IList<string> Texts { get; }
    public int PageCount { get; }
    public IList<CultureInfo> UsedLanguages { get; }
    public string Filename { get; }
    public bool IsSuccess { get; }
    public bool IsCancelled { get; }
    public PdfTextDetectionResult(IList<string> texts, int pageCount, IList<CultureInfo> usedLanguages, string filename, bool isSuccess, bool isCancelled)
    {
        Texts = texts;
        UsedLanguages = usedLanguages;
        Filename = filename;
        IsSuccess = isSuccess;
        PageCount = pageCount;
        IsCancelled = isCancelled;
    }

    public static PdfTextDetectionResult Success(IList<string> texts, int pageCount, IList<CultureInfo> usedLanguages, string filename) => new PdfTextDetectionResult(texts, pageCount, usedLanguages, filename, true, false);

    /// <summary>
    /// Empty lists rather than null let consumers read Texts or UsedLanguages without null checks.
    /// </summary>
    public static PdfTextDetectionResult Failed(string filename) => new PdfTextDetectionResult(new List<string>(), 0, new List<CultureInfo>(), filename, false, false);

    /// <summary>
    /// IsCancelled set alongside a false IsSuccess lets callers tell a user cancellation apart from
    /// a failure.
    /// </summary>
    public static PdfTextDetectionResult Cancelled(string filename) => new PdfTextDetectionResult(new List<string>(), 0, new List<CultureInfo>(), filename, false, true);
}
