/*
 * The constructor stores the termbase, id, language pair and entries as given, without checks, and
 * the getter-only properties just return them.
 */
using System.Globalization;

namespace DeepL.Models.Glossary;

/// <summary>
/// A dictionary of a termbase with its entries, term to translation.
/// </summary>
public sealed class TermDictionary
{
    public TermDictionary(Termbase termbase, int id, CultureInfo sourceLanguage, CultureInfo targetLanguage, IDictionary<string, string> entries)
    {
        Termbase = termbase;
        Id = id;
        SourceLanguage = sourceLanguage;
        TargetLanguage = targetLanguage;
        // The caller's map is kept by reference, not copied, so later changes to it show through
        // Entries.
        Entries = entries;
    }

    public Termbase Termbase { get; }

    public int Id { get; }

    public CultureInfo SourceLanguage { get; }

    public CultureInfo TargetLanguage { get; }

    public IDictionary<string, string> Entries { get; }
}
