/*
 * Serializes persisted entities with one shared Newtonsoft serializer that writes indented output.
 */
using DeepL.Utilities.DI;
using Newtonsoft.Json;

namespace DeepL.Persistence;

/// <summary>
/// Stores entities as indented JSON in UTF-8.
/// </summary>
public sealed class JsonPersistenceSerializer : ISerializer, IContainerInstance
{
    private readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings { Formatting = Formatting.Indented });

    public void Serialize<T>(Stream stream, T value)
    {
        // Disposing the writer flushes the JSON and also closes the caller's stream.
        using var writer = new StreamWriter(stream);
        serializer.Serialize(writer, value);
    }

    public T? Deserialize<T>(Stream stream)
    {
        using var reader = new JsonTextReader(new StreamReader(stream));
        return serializer.Deserialize<T>(reader);
    }
}
