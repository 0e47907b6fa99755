namespace DeepL.Models.TranslationHistory;

/// <summary>
/// Whether the user agreed to keep a translation history.
/// </summary>
public enum TranslationHistoryUserConsentState
{
    Unknown,
    Accepted,
    Declined,
}
