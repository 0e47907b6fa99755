using System.Globalization;

namespace DeepL.Models.Glossary;

/// <summary>
/// One dictionary of a termbase: its id and language pair, without the entries.
/// </summary>
public sealed class TermDictionaryInfo
{
    public TermDictionaryInfo(int id, CultureInfo sourceLanguage, CultureInfo targetLanguage)
    {
        Id = id;
        SourceLanguage = sourceLanguage;
        TargetLanguage = targetLanguage;
    }

    public int Id { get; }

    public CultureInfo SourceLanguage { get; }

    public CultureInfo TargetLanguage { get; }
}
