namespace DeepL.Models.Tooling.Features;

/// <summary>
/// The tooling API: detects, translates and rewrites over JSON-RPC.
/// </summary>
public interface IToolingApiClient : ITextLanguageDetector, ITextTranslator, IWriteRequester
{
}
