using System.Globalization;

namespace DeepL.Models.Tooling.Features;

/// <summary>
/// A backend that detects the language of a text.
/// </summary>
public interface ITextLanguageDetector
{
    Task<DetectLanguageResult> DetectLanguageAsync(TextTranslationRequest translationRequest, CancellationToken cancellationToken = default);

    /// <returns>Null if no language was detected in time.</returns>
    Task<CultureInfo> TryDetectLanguageAsync(TextTranslationRequest translationRequest, TimeSpan? timeout = null);
}
