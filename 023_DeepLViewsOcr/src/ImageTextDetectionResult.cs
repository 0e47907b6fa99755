/*
 * Holds the outcome of text recognition on one image: the recognized texts, the language used, a
 * success flag and a confidence value. Two factory methods build the success and failure forms.
 */
using System.Collections.Generic;
using System.Globalization;

namespace DeepL.Views.Ocr;

public sealed class ImageTextDetectionResult
{
    public IList<string> Texts { get; }
    public CultureInfo UsedLanguage { get; }
    public bool IsSuccess { get; }
    public float Confidence { get; }

    public ImageTextDetectionResult(IList<string> texts, CultureInfo usedLanguage, bool isSuccess, float confidence)
    {
        Texts = texts;
        UsedLanguage = usedLanguage;
        IsSuccess = isSuccess;
        Confidence = confidence;
    }

    public static ImageTextDetectionResult Success(IList<string> texts, CultureInfo usedLanguage, float confidence)
    {
        return new(texts, usedLanguage, true, confidence);
    }

    /// <summary>
    /// A failure carries an empty text list, the invariant culture and zero confidence, so none of
    /// its properties is null.
    /// </summary>
    public static ImageTextDetectionResult Failed()
    {
        return new(new List<string>(), CultureInfo.InvariantCulture, false, 0f);
    }
}
