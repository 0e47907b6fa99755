using System.Globalization;

namespace DeepL.ViewModels.Ocr.Display;

/// <summary>
///     Represents the result of a screen capture operation.
/// </summary>
public sealed record ScreenCaptureResult {
    /// <summary>
    ///     Gets the result case (success, cancelled, etc.).
    /// </summary>
    public ScreenCaptureResultCase ResultCase { get; init; }

    /// <summary>
    ///     Gets the detected text from the captured image.
    /// </summary>
    public string DetectedText { get; init; } = string.Empty;

    /// <summary>
    ///     Gets the detected language of the text.
    /// </summary>
    public CultureInfo DetectedLanguage { get; init; } = CultureInfo.InvariantCulture;

    /// <summary>
    ///     Gets the width of the captured image.
    /// </summary>
    public int ImageWidth { get; init; }

    /// <summary>
    ///     Gets the height of the captured image.
    /// </summary>
    public int ImageHeight { get; init; }

    /// <summary>
    ///     Gets the confidence level of the detection (0-100) or -1 if the engine does not provide a
    ///     confidence level.
    /// </summary>
    public float Confidence { get; init; } = -1;
}
