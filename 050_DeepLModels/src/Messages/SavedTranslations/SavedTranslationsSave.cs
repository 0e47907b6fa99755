namespace DeepL.Models.Messages.SavedTranslations;

/// <summary>
/// Published when a translation was saved.
/// </summary>
public sealed class SavedTranslationsSave : Message
{
}
