// Stand-in for the program's servers: the glossary JSON-RPC methods 021's GlossaryRequester calls.
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;

namespace StandIn;

/// <summary>
/// Termbases with their dictionaries (one per language pair "xx>yy", entries as "term\ttranslation" lines),
/// kept in memory. Changing a dictionary gives it a new id.
/// </summary>
public sealed class GlossaryService : IStandInService
{
    private readonly object gate = new();
    private int nextDictionaryId = 1;

    public List<StoredTermbase> Termbases { get; } = new();

    public void Register(StandInServer server)
    {
        server.JsonRpcMethods["getTermbases"] = _ => Locked(() => Termbases.Select(ToDto).ToList());
        server.JsonRpcMethods["getTermbaseInfo"] = p => Locked(() => ToDto(Find(p, "id")));
        server.JsonRpcMethods["getTermDictionaries"] = p => Locked(() => Find(p, "termbaseId").Dictionaries
            .Select(d => new { id = d.Value.Id, languagePair = d.Key, entries = d.Value.Entries }).ToList());
        server.JsonRpcMethods["getTermDictionary"] = p => Locked(() =>
        {
            StoredTermbase termbase = Find(p, "termbaseId");
            string pair = (string?) p?["languagePair"] ?? "";
            return termbase.Dictionaries.TryGetValue(pair, out var dictionary)
                ? new { id = dictionary.Id, languagePair = pair, entries = dictionary.Entries }
                : throw new JsonRpcException(404, "No dictionary for " + pair);
        });
        server.JsonRpcMethods["changeTermDictionary"] = p => Locked(() =>
        {
            StoredTermbase termbase = Find(p, "termbaseId");
            string pair = (string?) p?["languagePair"] ?? "";
            int previousId = (int?) p?["previousId"] ?? 0;
            if (termbase.Dictionaries.TryGetValue(pair, out var old) && old.Id != previousId)
            {
                throw new JsonRpcException(409, "Dictionary was changed meanwhile");
            }
            var dictionary = new StoredDictionary(nextDictionaryId++, (string?) p?["entries"] ?? "");
            termbase.Dictionaries[pair] = dictionary;
            return dictionary.Id;
        });
        server.JsonRpcMethods["createTermbase"] = p => Locked(() =>
        {
            var termbase = new StoredTermbase(Guid.NewGuid(), (string?) p?["name"] ?? "", "a");
            Termbases.Add(termbase);
            return termbase.Id.ToString();
        });
        server.JsonRpcMethods["changeTermbaseName"] = p => Locked(() =>
        {
            Find(p, "id").Name = (string?) p?["name"] ?? "";
            return (object?) null;
        });
        server.JsonRpcMethods["deleteTermbase"] = p => Locked(() => (object?) Termbases.Remove(Find(p, "id")));
        server.JsonRpcMethods["getTermbaseAccessToken"] = p => Locked(() =>
        {
            Find(p, "termbaseId");
            return new
            {
                token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(24)),
                lifetimeSeconds = 3600,
                expirationTime = DateTimeOffset.UtcNow.AddHours(1).ToString("O"),
            };
        });
    }

    /// <summary>Adds a termbase as another client of the account would have made it.</summary>
    public StoredTermbase AddTermbase(string name, string rights, params (string LanguagePair, string Entries)[] dictionaries)
    {
        lock (gate)
        {
            var termbase = new StoredTermbase(Guid.NewGuid(), name, rights);
            foreach (var (pair, entries) in dictionaries)
            {
                termbase.Dictionaries[pair] = new StoredDictionary(nextDictionaryId++, entries);
            }
            Termbases.Add(termbase);
            return termbase;
        }
    }

    private object? Locked(Func<object?> answer)
    {
        lock (gate)
        {
            return answer();
        }
    }

    private StoredTermbase Find(JToken? parameters, string key)
    {
        string id = (string?) parameters?[key] ?? "";
        return Termbases.FirstOrDefault(t => t.Id.ToString() == id) ?? throw new JsonRpcException(404, "No termbase " + id);
    }

    private static object ToDto(StoredTermbase termbase) => new
    {
        id = termbase.Id.ToString(),
        name = termbase.Name,
        rights = termbase.Rights,
        termDictionaries = termbase.Dictionaries.Select(d => new { id = d.Value.Id, languagePair = d.Key, ready = true }).ToList(),
    };

    public sealed class StoredTermbase(Guid id, string name, string rights)
    {
        public Guid Id { get; } = id;
        public string Name { get; set; } = name;
        public string Rights { get; } = rights;
        public Dictionary<string, StoredDictionary> Dictionaries { get; } = new();
    }

    public sealed record StoredDictionary(int Id, string Entries);
}
