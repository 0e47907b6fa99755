namespace DeepL.Models.OptionsHandling;

/// <summary>
/// Entries of one kind kept in a database file.
/// </summary>
public interface IDatabaseRepository<T>
{
    /// <summary>
    /// Opens the database; opening it again does nothing.
    /// </summary>
    void Open();

    void Insert(T entry);

    IEnumerable<T> SelectAll();

    void DeleteAll();
}
