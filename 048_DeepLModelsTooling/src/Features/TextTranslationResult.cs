using System.Globalization;

namespace DeepL.Models.Tooling.Features;

/// <summary>
/// A translation as the backend returned it; the source language is the one it detected.
/// </summary>
public sealed class TextTranslationResult(CultureInfo sourceLanguage, CultureInfo targetLanguage, string sourceText, string targetText)
{
    public CultureInfo SourceLanguage { get; } = sourceLanguage;
    public CultureInfo TargetLanguage { get; } = targetLanguage;
    public string SourceText { get; } = sourceText;
    public string TargetText { get; } = targetText;
}
