namespace DeepL.Models.Glossary;

/// <summary>
/// What the user may do with a termbase.
/// </summary>
public enum TermbaseRight
{
    None,
    Use,
    Edit,
    Admin
}
