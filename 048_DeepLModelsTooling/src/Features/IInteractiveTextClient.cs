namespace DeepL.Models.Tooling.Features;

/// <summary>
/// The interactive text API, used one shot: detects and rewrites.
/// </summary>
public interface IInteractiveTextClient : ITextLanguageDetector, IWriteRequester
{
}
