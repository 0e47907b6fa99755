using System.Globalization;

namespace DeepL.Models.Write;

/// <summary>
/// A rewrite as the write backend returned it.
/// </summary>
public sealed class RewriteResponse(CultureInfo detectedLanguage, string sourceText, string rewrittenText)
{
    public CultureInfo DetectedLanguage { get; } = detectedLanguage;
    public string SourceText { get; } = sourceText;
    public string RewrittenText { get; } = rewrittenText;
}
