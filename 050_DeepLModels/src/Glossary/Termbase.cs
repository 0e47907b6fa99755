namespace DeepL.Models.Glossary;

/// <summary>
/// A glossary of the account with its dictionaries, one per language pair.
/// </summary>
public sealed class Termbase
{
    public Termbase(Guid id, string name, TermbaseRight right)
    {
        Id = id;
        Name = name;
        Right = right;
    }

    public Guid Id { get; }

    public string Name { get; }

    public TermbaseRight Right { get; }

    public List<TermDictionaryInfo> TermDictionaryInfos { get; } = new();
}
