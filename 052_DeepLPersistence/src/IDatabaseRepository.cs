namespace DeepL.Persistence;

/// <summary>
/// Keeps entries in a database, one record each.
/// </summary>
public interface IDatabaseRepository<TModel>
{
    /// <summary>
    /// Opens the database on the first call; later calls do nothing.
    /// </summary>
    void Open();

    IEnumerable<TModel> SelectAll();

    void Insert(TModel model);

    void DeleteAll();
}
