using LiteDB;

namespace DeepL.Models.OptionsHandling;

/// <summary>
/// Keeps models in a LiteDB file as DTOs, one collection named after the DTO type. The file is
/// opened in shared mode, so another instance over the same file sees the same entries.
/// </summary>
public abstract class DatabaseRepository<TDto, TModel> : IDatabaseRepository<TModel>, IDisposable
{
    private readonly string databaseFile;
    private readonly object gate = new();
    private LiteDatabase? database;

    protected DatabaseRepository(string databaseFile)
    {
        this.databaseFile = databaseFile;
    }

    public void Open()
    {
        lock (gate)
        {
            if (database is not null)
            {
                return;
            }

            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(databaseFile))!);
            database = new LiteDatabase(new ConnectionString { Filename = databaseFile, Connection = ConnectionType.Shared });
        }

        OnAfterOpenDatabase();
    }

    public void Insert(TModel entry)
    {
        TDto dto = ToDto(entry);
        Collection().Insert(GetId(dto), dto);
    }

    public IEnumerable<TModel> SelectAll() => Collection().FindAll().Select(ToModel).ToList();

    public void DeleteAll() => Collection().DeleteAll();

    public void Dispose()
    {
        lock (gate)
        {
            database?.Dispose();
            database = null;
        }
    }

    protected abstract TDto ToDto(TModel model);

    protected abstract TModel ToModel(TDto dto);

    protected abstract BsonValue GetId(TDto dto);

    /// <summary>
    /// Runs once after the database was opened, e.g. to move older data into it.
    /// </summary>
    protected virtual void OnAfterOpenDatabase()
    {
    }

    private ILiteCollection<TDto> Collection()
    {
        Open();
        return database!.GetCollection<TDto>(typeof(TDto).Name);
    }
}
