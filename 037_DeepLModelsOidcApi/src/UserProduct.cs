namespace DeepL.Models.Oidc.Api;

/// <summary>
/// A product of the app a user's features grant access to.
/// </summary>
public enum UserProduct
{
    TextTranslation,
    Translator,
    OneSubscriptionTranslator,
    Write,
    DocumentTranslation
}
