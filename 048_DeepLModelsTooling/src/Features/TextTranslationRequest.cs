using System.Globalization;

namespace DeepL.Models.Tooling.Features;

/// <summary>
/// A text to translate into the target language, optionally with a glossary (an empty id means
/// none).
/// </summary>
public sealed class TextTranslationRequest(string sourceText, CultureInfo targetLanguage)
{
    public string SourceText { get; } = sourceText;
    public CultureInfo TargetLanguage { get; } = targetLanguage;
    public Guid GlossaryId { get; init; } = Guid.Empty;
    public int GlossaryDictionaryId { get; init; }
}
