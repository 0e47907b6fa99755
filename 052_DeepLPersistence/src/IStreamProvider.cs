namespace DeepL.Persistence;

/// <summary>
/// Where a repository reads and writes its entity.
/// </summary>
public interface IStreamProvider
{
    /// <summary>
    /// Null when nothing has been stored yet.
    /// </summary>
    Stream? OpenRead();

    /// <summary>
    /// Replaces what was stored.
    /// </summary>
    Stream OpenWrite();
}
