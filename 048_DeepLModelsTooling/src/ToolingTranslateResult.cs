using System.Globalization;

namespace DeepL.Models.Tooling;

/// <summary>
///     Output of a successful translate.
/// </summary>
public sealed class ToolingTranslateResult
{
    /// <summary>
    ///     The language the source text was in. This can be from language detection (i.e. if no language
    ///     was provided), or it returns what the caller specified.
    /// </summary>
    public CultureInfo SourceLanguage { get; }
    /// <summary>
    ///     The target language that the source text was translated to.
    /// </summary>
    public CultureInfo TargetLanguage { get; }
    /// <summary>
    ///     The original text that was translated.
    /// </summary>
    public string SourceText { get; }
    /// <summary>
    ///     The text, based on the <see cref="SourceText" />, just translated.
    /// </summary>
    public string TargetText { get; }

    /// <summary>
    /// Internal so that results are only built inside this assembly; every value is stored as
    /// given, without validation.
    /// </summary>
    internal ToolingTranslateResult(CultureInfo sourceLanguage, CultureInfo targetLanguage, string sourceText, string targetText)
    {
        SourceLanguage = sourceLanguage;
        TargetLanguage = targetLanguage;
        SourceText = sourceText;
        TargetText = targetText;
    }
}
