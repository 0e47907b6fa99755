using DeepL.Utilities.Logging;

namespace DeepL.Persistence;

/// <summary>
/// Loads and saves the entity through a stream provider and a serializer. Failures are logged and
/// leave Entity as it was, so callers always have a value.
/// </summary>
public abstract class RepositoryBase<T> : IRepository<T>
{
    private readonly IStreamProvider streamProvider;
    private readonly ISerializer serializer;
    private readonly ILogger logger;
    private readonly object gate = new();

    protected RepositoryBase(IStreamProvider streamProvider, ISerializer serializer, ILogger logger)
    {
        this.streamProvider = streamProvider;
        this.serializer = serializer;
        this.logger = logger;
    }

    public abstract T Entity { get; set; }

    public void Load()
    {
        lock (gate)
        {
            try
            {
                using var stream = streamProvider.OpenRead();
                if (stream is null)
                    return;

                var entity = serializer.Deserialize<T>(stream);
                if (entity is not null)
                    Entity = entity;
            }
            catch (Exception exception)
            {
                logger.Error(exception, "Could not load {Entity}", typeof(T).Name);
            }
        }
    }

    /// <summary>
    /// Saves run one at a time, so two handlings saving together do not write the file at once.
    /// </summary>
    public void Save()
    {
        lock (gate)
        {
            try
            {
                using var stream = streamProvider.OpenWrite();
                serializer.Serialize(stream, Entity);
            }
            catch (Exception exception)
            {
                logger.Error(exception, "Could not save {Entity}", typeof(T).Name);
            }
        }
    }
}
