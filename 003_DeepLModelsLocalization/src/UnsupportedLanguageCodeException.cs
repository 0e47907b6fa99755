namespace DeepL.Models.Localization;

using System;

/// <summary>
/// Thrown when a language code cannot be resolved to a culture.
/// </summary>
public sealed class UnsupportedLanguageCodeException : Exception
{
    public UnsupportedLanguageCodeException(string languageCode)
        : base($"Unsupported language code '{languageCode}'.")
    {
    }
}
