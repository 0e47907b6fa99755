using LiteDB;

namespace DeepL.Persistence;

/// <summary>
/// Stores models in a LiteDB file as DTOs, in a collection named after the DTO type.
/// </summary>
public abstract class DatabaseRepository<TDto, TModel> : IDatabaseRepository<TModel>, IDisposable
{
    private readonly string fileName;
    private readonly object gate = new();
    private LiteDatabase? database;

    protected DatabaseRepository(string fileName) => this.fileName = fileName;

    private ILiteCollection<TDto> Collection
    {
        get
        {
            Open();
            return database!.GetCollection<TDto>(typeof(TDto).Name);
        }
    }

    public void Open()
    {
        lock (gate)
        {
            if (database is not null)
                return;

            var directory = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);

            database = new LiteDatabase(new ConnectionString { Filename = fileName, Connection = ConnectionType.Shared });
        }

        OnAfterOpenDatabase();
    }

    public IEnumerable<TModel> SelectAll() => Collection.FindAll().Select(ToModel).ToList();

    public void Insert(TModel model)
    {
        var dto = ToDto(model);
        Collection.Insert(GetId(dto), dto);
    }

    public void DeleteAll() => Collection.DeleteAll();

    protected abstract TDto ToDto(TModel model);

    protected abstract TModel ToModel(TDto dto);

    protected abstract BsonValue GetId(TDto dto);

    /// <summary>
    /// Runs once after the database has been opened, e.g. to migrate older stores.
    /// </summary>
    protected virtual void OnAfterOpenDatabase()
    {
    }

    public void Dispose() => database?.Dispose();
}
