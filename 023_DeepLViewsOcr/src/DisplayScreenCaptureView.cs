using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using DeepL.Models.OptionsHandling;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.MainWindow.Display;
using DeepL.ViewModels.Ocr.Display;
using DeepL.ViewModels.Translator;
using Windows.Media.Ocr;

namespace DeepL.Views.Ocr;

/// <summary>
/// Lets the user choose an area of the screen, reads its text with Windows' OCR in the screen
/// capture languages and puts the text into the translator of the main window.
/// </summary>
internal sealed class DisplayScreenCaptureView(
    IUserPreferencesHandling userPreferencesHandling,
    IImageTextDetector imageTextDetector,
    Lazy<ITranslatorBridge> translatorBridge,
    IDisplayMainWindow displayMainWindow,
    ILogger logger) : IDisplayScreenCaptureView
{
    /// <summary>
    /// Not synchronized. The check and the set both happen before the first await, so calls on one
    /// thread cannot overlap.
    /// </summary>
    private bool isRunning;

    public bool IsAvailable => OcrEngine.AvailableRecognizerLanguages.Count > 0;

    /// <summary>
    /// A shortcut capture with no extra languages; only a success reaches the main window.
    /// </summary>
    public async void Show()
    {
        var result = await ShowAsync(ScreenCaptureViewTrigger.Shortcut, []);
        if (result.ResultCase is ScreenCaptureResultCase.Success)
            ShowResultInMainWindow(result);
    }

    public async Task<ScreenCaptureResult> ShowAsync(ScreenCaptureViewTrigger trigger, IEnumerable<CultureInfo> additionalSourceLanguages)
    {
        if (isRunning)
            return new ScreenCaptureResult { ResultCase = ScreenCaptureResultCase.AlreadyRunning };

        // Preference languages come first, then the extra ones. Distinct keeps the first
        // occurrence and its order.
        var languages = userPreferencesHandling.ScreenCaptureLanguages.Concat(additionalSourceLanguages).Distinct().ToList();
        if (languages.Count == 0)
            return new ScreenCaptureResult { ResultCase = ScreenCaptureResultCase.NoLanguagesAvailable };

        isRunning = true;
        try
        {
            var window = new ScreenCaptureWindow();
            // Anything but an explicit true, such as closing the window, counts as cancelled.
            if (window.ShowDialog() != true)
                return new ScreenCaptureResult { ResultCase = ScreenCaptureResultCase.Cancelled };

            var area = window.SelectedArea;
            // A zero width or height makes the Bitmap constructor throw, and the catch turns that
            // into Error.
            using var image = new Bitmap(area.Width, area.Height);
            using (var graphics = Graphics.FromImage(image))
                graphics.CopyFromScreen(area.Location, Point.Empty, area.Size);

            var detection = await imageTextDetector.DetectTextFromImageAsync(image, languages);
            if (!detection.IsSuccess)
                return new ScreenCaptureResult { ResultCase = ScreenCaptureResultCase.Error, ImageWidth = area.Width, ImageHeight = area.Height };

            // Detected lines are joined with "\n": "Hello" and "World" become "Hello\nWorld".
            return new ScreenCaptureResult
            {
                ResultCase = ScreenCaptureResultCase.Success,
                DetectedText = string.Join("\n", detection.Texts),
                DetectedLanguage = detection.UsedLanguage,
                ImageWidth = area.Width,
                ImageHeight = area.Height,
                Confidence = detection.Confidence,
            };
        }
        catch (Exception exception)
        {
            logger.Error(exception, "Screen capture failed");
            // An exception caught here yields an Error without the image size, unlike a failed
            // detection.
            return new ScreenCaptureResult { ResultCase = ScreenCaptureResultCase.Error };
        }
        finally
        {
            // Reset on every exit path, including cancel and error, so a later capture can start.
            isRunning = false;
        }
    }

    public void ShowResultInMainWindow(ScreenCaptureResult result)
    {
        displayMainWindow.DisplayWindow(MainWindowPage.Translator);
        // The set-text task is not awaited, so its failures are not observed here.
        translatorBridge.Value.SetSourceTextAsync(result.DetectedText);
    }
}
