using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace DeepL.ViewModels.Ocr.Display;

/// <summary>
///     Interface for displaying screen capture operations.
/// </summary>
public interface IDisplayScreenCaptureView {
    /// <summary>
    ///     Gets a value indicating whether the screen capture functionality is available.
    /// </summary>
    bool IsAvailable { get; }

    /// <summary>
    ///     Shows the screen capture view, opened by its shortcut, and shows its result in the main
    ///     window.
    /// </summary>
    void Show();

    /// <summary>
    ///     Shows the screen capture view and performs text recognition.
    /// </summary>
    /// <param name="trigger">The trigger that initiated the screen capture.</param>
    /// <param name="additionalSourceLanguages">
    ///     Collection of additional source languages that should be considered
    ///     for text recognition.
    /// </param>
    /// <returns>A task containing the result of the screen capture operation.</returns>
    Task<ScreenCaptureResult> ShowAsync(
        ScreenCaptureViewTrigger         trigger,
        IEnumerable<CultureInfo> additionalSourceLanguages);

    /// <summary>
    ///     Shows the screen capture result in the main application window.
    /// </summary>
    /// <param name="result">The screen capture result to display.</param>
    void ShowResultInMainWindow(ScreenCaptureResult result);
}
