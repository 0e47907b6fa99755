using System.Globalization;

namespace DeepL.Models.Tooling;

/// <summary>
///     Output of a successful rewrite.
/// </summary>
public sealed class ToolingRewriteResult
{
    /// <summary>
    ///     The language the source text was in. This can be from language detection (i.e. if no language
    ///     was provided), or it returns what the caller specified.
    /// </summary>
    public CultureInfo Language { get; }
    /// <summary>
    ///     The original text that was rewritten.
    /// </summary>
    public string SourceText { get; }
    /// <summary>
    ///     The text, based on the <see cref="SourceText" />, just rewritten.
    /// </summary>
    public string RewrittenText { get; }

    /// <summary>
    /// Internal so that only this assembly can build results; callers get them from the tooling
    /// service and cannot change them afterwards.
    /// </summary>
    internal ToolingRewriteResult(CultureInfo language, string sourceText, string rewrittenText)
    {
        // The values are stored as given, with no null checks, so a null from the write backend
        // reaches the caller unchanged.
        Language = language;
        RewrittenText = rewrittenText;
        SourceText = sourceText;
    }
}
