using System.Globalization;
using DeepL.Models.Tooling.Features;
using DeepL.Models.Write;

namespace DeepL.Models.Tooling;

/// <summary>
/// Each implementation may take detection and rewriting from different backends, so the two
/// language lists describe only the rewrite side.
/// </summary>
public interface IToolingService
{
    #region Integration Properties

    CultureInfo[] SupportedWriteLanguages { get; }
    /// <summary>
    /// A subset view for rewrites that accept a WriteStyle other than the default; check this list
    /// before passing a non-default style.
    /// </summary>
    CultureInfo[] SupportedWriteLanguagesWithStyles { get; }

    #endregion

    /// <summary>
    ///     Detects the language that the <paramref name="translationRequest" /> is in.
    /// </summary>
    /// <param name="translationRequest">What text to evaluate.</param>
    /// <param name="cancellationToken">The cancellation token to cancel the call.</param>
    /// <returns>What language was detected.</returns>
    Task<CultureInfo> DetectLanguageAsync(TextTranslationRequest translationRequest, CancellationToken cancellationToken = default);

    /// <returns>Null if a language hasn't been detected, otherwise what language was detected.</returns>
    Task<CultureInfo?> TryDetectLanguageAsync(TextTranslationRequest translationRequest, TimeSpan? timeout = null);

    /// <summary>
    ///     Translates the <paramref name="translationRequest" /> into its target language; the result names the
    ///     detected source language.
    /// </summary>
    Task<ToolingTranslateResult> TranslateAsync(TextTranslationRequest translationRequest, CancellationToken cancellationToken = default);

    /// <summary>
    ///     Rewrite the <paramref name="text" /> using the specified <paramref name="writeStyle" />.
    /// </summary>
    /// <param name="text">The text to rewrite.</param>
    /// <param name="language">
    ///     The language the <paramref name="text" /> is in, use
    ///     <see cref="DetectLanguageAsync(TextTranslationRequest, CancellationToken)" /> to get it.
    /// </param>
    /// <param name="writeStyle">The style to transform the text into.</param>
    /// <param name="cancellationToken">The cancellation token to cancel the call.</param>
    /// <returns>The response from rewriting the text.</returns>
    Task<ToolingRewriteResult> RewriteTextAsync(string text, CultureInfo language, WriteStyle writeStyle = WriteStyle.simple, CancellationToken cancellationToken = default);
}
