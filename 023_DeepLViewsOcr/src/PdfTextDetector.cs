/*
 * Extracts text from a PDF by rendering its pages to images, running text detection on every page
 * in parallel, and merging the results in page order. Page images are disposed once detection
 * ends, whether it succeeds or throws. Cancellation becomes a cancelled result, and any other
 * exception is logged and becomes a failed result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.Ocr;

namespace DeepL.Views.Ocr;

internal class PdfTextDetector : IPdfTextDetector
{
    private readonly IPdfRenderer pdfRenderer;
    private readonly Func<IImageTextDetector> textDetectorFactory;
    private readonly ILogger logger;

    public PdfTextDetector(
        IPdfRenderer pdfRenderer,
        Func<IImageTextDetector> textDetectorFactory,
        ILogger logger)
    {
        this.pdfRenderer = pdfRenderer;
        this.textDetectorFactory = textDetectorFactory;
        this.logger = logger;
    }

    public async Task<PdfTextDetectionResult> DetectTextFromPdfAsync(string pdfFilename, IEnumerable<CultureInfo> detectionLanguages, CancellationToken cancellationToken = default)
    {
        try
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Rendering happens before the inner try, so if it throws, no images need disposing
            // here.
            var pageImages = await pdfRenderer.RenderPdfAsync(pdfFilename, cancellationToken);
            try
            {
                List<string> allTexts = new();
                List<CultureInfo> usedLanguages = new();
                cancellationToken.ThrowIfCancellationRequested();
                // parallelly detect text from the pages of the pdf document
                var detectTasks = pageImages.Select((image, index) => Task.Run(async () =>
                {
                    // The factory is called inside each page task, so each concurrent detection
                    // gets its own detector.
                    var imageTextDetector = textDetectorFactory();
                    cancellationToken.ThrowIfCancellationRequested();
                    var detectionResult = await imageTextDetector.DetectTextFromImageAsync(image, detectionLanguages, cancellationToken);
                    return (OriginalIndex: index, Result: detectionResult);
                }, cancellationToken)).ToList();
                // Awaiting WhenAll throws if any page task faulted or was cancelled, and the
                // finally below still disposes the images first.
                var results = await Task.WhenAll(detectTasks);
                // order the detection results by their original position and collect them as a list
                foreach (var result in results.OrderBy(result => result.OriginalIndex))
                {
                    // Failed pages are skipped, but the page count still includes them. Languages
                    // are deduplicated in first-seen order, so pages detected as en, de, en give
                    // [en, de].
                    if (result.Result.IsSuccess)
                    {
                        allTexts.AddRange(result.Result.Texts);
                        if (!usedLanguages.Contains(result.Result.UsedLanguage))
                        {
                            usedLanguages.Add(result.Result.UsedLanguage);
                        }
                    }
                }
                cancellationToken.ThrowIfCancellationRequested();
                return PdfTextDetectionResult.Success(allTexts, pageImages.Count, usedLanguages, pdfFilename);
            }
            finally
            {
                // WhenAll has completed at this point, so no page task is still reading an image
                // when it is disposed.
                foreach (var image in pageImages)
                {
                    image.Dispose();
                }
            }
        }
        catch (OperationCanceledException)
        {
            // Cancellation, whether from a token check or a cancelled task, is returned as a
            // result instead of being thrown.
            return PdfTextDetectionResult.Cancelled(pdfFilename);
        }
        catch (Exception ex)
        {
            logger.Warning("Exception during detecting text from pdf file {File}: {Exception}", pdfFilename, ex);
            return PdfTextDetectionResult.Failed(pdfFilename);
        }
    }
}
