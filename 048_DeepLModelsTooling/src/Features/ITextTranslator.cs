namespace DeepL.Models.Tooling.Features;

/// <summary>
/// A backend that translates a text into the request's target language.
/// </summary>
public interface ITextTranslator
{
    Task<TextTranslationResult> TranslateAsync(TextTranslationRequest translationRequest, CancellationToken cancellationToken = default);
}
