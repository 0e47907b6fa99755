/*
 * Routes IToolingService calls to three injected collaborators: language detection goes to the
 * detector, translation to the translator, and rewriting and the supported-language lists to the
 * write requester. Each method makes one forwarded call and, where needed, copies fields from the
 * collaborator's result into the public result types. The service holds no state besides the three
 * references, so its methods can be called in any order.
 */
using System.Globalization;
using DeepL.Models.Tooling.Features;
using DeepL.Models.Write;

namespace DeepL.Models.Tooling;

internal sealed class ToolingService(ITextLanguageDetector textLanguageDetector, IWriteRequester writeRequester, ITextTranslator textTranslator) : IToolingService
{
    internal ITextLanguageDetector TextLanguageDetector { get; } = textLanguageDetector;
    internal ITextTranslator TextTranslator { get; } = textTranslator;
    internal IWriteRequester WriteRequester { get; } = writeRequester;

    #region Integration Properties

    public CultureInfo[] SupportedWriteLanguages => WriteRequester.SupportedWriteLanguages;
    public CultureInfo[] SupportedWriteLanguagesWithStyles => WriteRequester.SupportedWriteLanguagesWithStyles;

    #endregion

    /// <summary>
    /// Keeps only DetectedLanguage from the detector's result; anything else it returns is dropped.
    /// </summary>
    public async Task<CultureInfo> DetectLanguageAsync(TextTranslationRequest translationRequest, CancellationToken cancellationToken = default) => (await TextLanguageDetector.DetectLanguageAsync(translationRequest, cancellationToken)).DetectedLanguage;
    /// <summary>
    /// The detector's task is returned without awaiting, and the timeout is passed through
    /// unchanged.
    /// </summary>
    public Task<CultureInfo> TryDetectLanguageAsync(TextTranslationRequest translationRequest, TimeSpan? timeout = null) => TextLanguageDetector.TryDetectLanguageAsync(translationRequest, timeout);

    public async Task<ToolingTranslateResult> TranslateAsync(TextTranslationRequest translationRequest, CancellationToken cancellationToken = default)
    {
        var result = await TextTranslator.TranslateAsync(translationRequest, cancellationToken);
        // Copies the translator's four fields into the public result type, whose constructor is
        // internal.
        return new ToolingTranslateResult(result.SourceLanguage, result.TargetLanguage, result.SourceText, result.TargetText);
    }

    public async Task<ToolingRewriteResult> RewriteTextAsync(string text, CultureInfo language, WriteStyle writeStyle = WriteStyle.simple, CancellationToken cancellationToken = default)
    {
        var rewriteResponse = await WriteRequester.RewriteTextAsync(text, language, writeStyle, cancellationToken);
        // The result's Language comes from the requester's DetectedLanguage, not from the language
        // argument, so it reports whatever language the requester returns.
        return new ToolingRewriteResult(rewriteResponse.DetectedLanguage, rewriteResponse.SourceText, rewriteResponse.RewrittenText);
    }
}
