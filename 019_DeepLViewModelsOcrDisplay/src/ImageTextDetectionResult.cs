using System.Collections.Generic;
using System.Globalization;

namespace DeepL.ViewModels.Ocr.Display;

/// <summary>
///     Represents the result of image text detection.
/// </summary>
/// <param name="texts">List of detected text lines.</param>
/// <param name="usedLanguage">The culture information of the language that was used to detect the text.</param>
/// <param name="isSuccess">Indicates whether the detection was successful.</param>
/// <param name="confidence">
///     The confidence level of the detection (0-100) or -1 if the engine does not provide a
///     confidence level.
/// </param>
public sealed class ImageTextDetectionResult(
    IList<string> texts,
    CultureInfo   usedLanguage,
    bool          isSuccess,
    float         confidence) {
    /// <summary>
    ///     Gets the list of detected text lines.
    /// </summary>
    public IList<string> Texts { get; } = texts;

    /// <summary>
    ///     Gets the culture information of the language that was used to detect the text.
    /// </summary>
    public CultureInfo UsedLanguage { get; } = usedLanguage;

    /// <summary>
    ///     Gets a value indicating whether the detection was successful.
    /// </summary>
    public bool IsSuccess { get; } = isSuccess;

    /// <summary>
    ///     Gets the confidence level of the detection (0-100) or -1 if the engine does not provide a
    ///     confidence level.
    /// </summary>
    public float Confidence { get; } = confidence;

    /// <summary>
    ///     Creates a successful detection result.
    /// </summary>
    /// <param name="texts">List of detected text lines.</param>
    /// <param name="usedLanguage">The culture information of the language that was used to detect the text.</param>
    /// <param name="confidence">
    ///     The confidence level of the detection (0-100) or -1 if the engine does not provide a
    ///     confidence level.
    /// </param>
    /// <returns>A successful detection result.</returns>
    public static ImageTextDetectionResult Success(
        IList<string> texts,
        CultureInfo   usedLanguage,
        float         confidence) {
        // The list is stored as given, not copied, so later changes by the caller show through
        // Texts. Confidence is not checked here; the 0-100 or -1 range is kept only by callers.
        return new ImageTextDetectionResult(texts, usedLanguage, true, confidence);
    }

    /// <summary>
    ///     Creates a failed detection result.
    /// </summary>
    /// <returns>A failed detection result.</returns>
    public static ImageTextDetectionResult Failed() {
        // Confidence is 0 here, not the -1 used for "not provided", so check IsSuccess rather than
        // reading Confidence to tell a failure apart. Each call builds a new empty list, so a
        // caller that adds to it affects no other result. The invariant culture stands for "no
        // language".
        return new ImageTextDetectionResult(new List<string>(), CultureInfo.InvariantCulture, false, 0);
    }
}
