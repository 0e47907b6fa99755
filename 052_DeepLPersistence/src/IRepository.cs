namespace DeepL.Persistence;

/// <summary>
/// Keeps one entity in memory and stores it as a whole.
/// </summary>
public interface IRepository<T>
{
    T Entity { get; set; }

    /// <summary>
    /// Replaces Entity with the stored one; nothing stored leaves Entity as it is.
    /// </summary>
    void Load();

    void Save();
}
