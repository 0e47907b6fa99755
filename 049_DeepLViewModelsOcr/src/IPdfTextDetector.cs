/*
 * Defines an asynchronous, cancellable way to extract text from a PDF file using the given
 * detection languages.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace DeepL.ViewModels.Ocr;

public interface IPdfTextDetector
{
    public Task<PdfTextDetectionResult> DetectTextFromPdfAsync(string pdfFilename, IEnumerable<CultureInfo> detectionLanguages, CancellationToken token = default);
}
