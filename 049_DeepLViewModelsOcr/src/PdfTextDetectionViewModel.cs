/*
 * Turns OcrPdfFile events into OCR runs. Each file path goes through ProcessPdfFileAsync, which
 * cancels any earlier run, shows a progress dialog and calls the detector with the user's screen
 * capture languages. Each result returns to the subscription. On success it sets the joined text
 * as the translator source and publishes a statistic. On failure it publishes a notification,
 * which it skips for a cancellation. The cancellation source, the current file name and the dialog
 * are state shared across runs, and a finishing run clears them only while it is still the newest.
 */
using System;
using System.IO;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Threading;
using DeepL.Models.OptionsHandling;
using DeepL.Utilities.Events;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.MainWindow;
using DeepL.ViewModels.Messages;
using DeepL.ViewModels.Notifications;
using DeepL.ViewModels.Translator;
using MrMeeseeks.ResXToViewModelGenerator;
using ILogger = DeepL.Utilities.Logging.ILogger;
using DeepL.Models.Statistics.Domain;

namespace DeepL.ViewModels.Ocr;

internal class PdfTextDetectionViewModel : IPdfTextDetectionViewModel
{
    private readonly IPdfTextDetector pdfTextDetector;
    private readonly IUserPreferencesHandling userPreferencesHandling;
    private readonly ICurrentTextsViewModel currentTextsViewModel;
    private readonly IDisplayProgressDialog? displayProgressDialog;
    private readonly ILogger? logger;
    private CancellationTokenSource? pdfProcessingCancellationTokenSource;
    private string? currentlyProcessingPdfFile;
    private IProgressDialog? progressDialog;

    public PdfTextDetectionViewModel(
        IPdfTextDetector detector,
        IUserPreferencesHandling userPreferencesHandling,
        ITranslatorBridge translatorBridge,
        IEventAggregator events,
        ICurrentTextsViewModel currentTextsViewModel,
        IDisplayProgressDialog displayProgressDialog,
        ILogger logger,
        CompositeDisposable compositeDisposable)
    {
        pdfTextDetector = detector;
        this.userPreferencesHandling = userPreferencesHandling;
        this.currentTextsViewModel = currentTextsViewModel;
        this.logger = logger;
        this.displayProgressDialog = displayProgressDialog;

        events
            .Observe<OcrPdfFile>()
            .Where(ocrPdfFile => !ocrPdfFile.PdfFile.Equals(currentlyProcessingPdfFile))
            .SelectMany(ocrPdfFile => ProcessPdfFileAsync(ocrPdfFile.PdfFile))
            .Subscribe(detectionResult =>
            {
                if (detectionResult.IsSuccess)
                {
                    // Page texts are joined by newlines, so ["ab","c"] becomes "ab\nc", and its
                    // length of 4 goes into the statistic.
                    var joined = string.Join("\n", detectionResult.Texts);
                    translatorBridge.SetSourceTextAsync(joined);

                    events.Publish(new PdfDetectionStatistic(joined.Length, detectionResult.PageCount, detectionResult.UsedLanguages));
                }
                else if (!detectionResult.IsCancelled)
                {
                    events.Publish(new Notification(currentTextsViewModel.CurrentTexts.ocr_pdf_failed));
                }
            })
            .DisposeLaterBy(compositeDisposable);
    }

    private async Task<PdfTextDetectionResult> ProcessPdfFileAsync(string pdfFile)
    {
        // cancel currently processing pdf file
        if (pdfProcessingCancellationTokenSource is not null)
        {
            pdfProcessingCancellationTokenSource.Cancel();
            pdfProcessingCancellationTokenSource.Dispose();
        }
        // The local reference lets the finally block tell whether this run is still current after
        // a newer call has replaced the field.
        var cts = new CancellationTokenSource();
        pdfProcessingCancellationTokenSource = cts;
        try
        {
            currentlyProcessingPdfFile = pdfFile;

            ShowPdfProgress(pdfFile);

            var token = pdfProcessingCancellationTokenSource.Token;
            var detectionResult = await pdfTextDetector.DetectTextFromPdfAsync(pdfFile, userPreferencesHandling.ScreenCaptureLanguages, token);

            // Checked again after the await in case the detector returned normally despite
            // cancellation, so the run ends as Cancelled instead of Success.
            token.ThrowIfCancellationRequested();

            return detectionResult;
        }
        catch (Exception e)
        {
            // Cancellation becomes a Cancelled result, so the subscriber shows no failure
            // notification. Any other exception is logged and becomes Failed.
            if (e is OperationCanceledException)
            {
                return PdfTextDetectionResult.Cancelled(pdfFile);
            }

            logger?.Error("Could not process pdf file: {Exception}", e);
            return PdfTextDetectionResult.Failed(pdfFile);
        }
        finally
        {
            // Only the run that is still current clears the state, so a newer file's dialog stays
            // open and a repeat request for it is still filtered.
            if (pdfProcessingCancellationTokenSource == cts)
            {
                currentlyProcessingPdfFile = null;
                HidePdfProgress();
            }
        }
    }

    private void ShowPdfProgress(string pdfFilename)
    {
        var text = string.Format(currentTextsViewModel.CurrentTexts.ocr_pdf_process, Path.GetFileName(pdfFilename));
        // A newer run reuses the dialog an older run left open and only changes its message.
        if (progressDialog is not null)
        {
            progressDialog.Message = text;
        }
        else
        {
            // The cancel callback reads the field when it is invoked, so it cancels whichever run
            // is current, not necessarily the one that opened the dialog.
            progressDialog = displayProgressDialog!.Show(text, () => pdfProcessingCancellationTokenSource?.Cancel());
        }
    }

    private void HidePdfProgress()
    {
        progressDialog?.Close();
        // Clearing the reference makes the next ShowPdfProgress open a new dialog instead of
        // updating a closed one.
        progressDialog = null;
    }
}
