namespace DeepL.Persistence;

/// <summary>
/// Reads and writes one file; its folder is created on the first write.
/// </summary>
public sealed class FileStreamProvider : IStreamProvider
{
    private readonly string filePath;

    public FileStreamProvider(string filePath) => this.filePath = filePath;

    public Stream? OpenRead() => File.Exists(filePath) ? File.OpenRead(filePath) : null;

    public Stream OpenWrite()
    {
        var directory = Path.GetDirectoryName(filePath);
        if (!string.IsNullOrEmpty(directory))
            Directory.CreateDirectory(directory);

        return File.Create(filePath);
    }
}
