namespace DeepL.ViewModels.DocumentTranslation;

/// <summary>
/// The calendar month of a document's time; documents of one month compare equal.
/// </summary>
public readonly record struct Month(int Year, int Number)
{
    public Month(DateTimeOffset time) : this(time.Year, time.Month)
    {
    }
}
