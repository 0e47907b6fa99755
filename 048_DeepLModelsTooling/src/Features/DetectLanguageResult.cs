using System.Globalization;

namespace DeepL.Models.Tooling.Features;

/// <summary>
/// The language a text was detected to be in.
/// </summary>
public sealed class DetectLanguageResult(CultureInfo detectedLanguage)
{
    public CultureInfo DetectedLanguage { get; } = detectedLanguage;
}
