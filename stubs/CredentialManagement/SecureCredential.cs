// Stand-in for CredentialManagement.SecureCredential of the CredentialManagement package (not served on NuGet),
// which keeps passwords in the Windows Credential Manager. This one keeps them by target in one file per
// user profile, under the user's local application data folder.
using System.Net;
using System.Security;
using System.Text.Json;

namespace CredentialManagement;

public class SecureCredential
{
    private static readonly object fileLock = new();

    private static string StoreFile => Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
        "CredentialManagement",
        "credentials.json");

    public string? Target { get; set; }
    public SecureString? SecurePassword { get; set; }
    /// <summary>
    /// Type and PersistanceType are kept but never read in this stub, so every credential goes to
    /// the same file whatever they say; the Windows Credential Manager stores each credential under
    /// its type and persistence.
    /// </summary>
    public CredentialType Type { get; set; } = CredentialType.Generic;
    public PersistanceType PersistanceType { get; set; } = PersistanceType.LocalComputer;

    public bool Save()
    {
        var target = RequireTarget();
        var password = new NetworkCredential(string.Empty, SecurePassword).Password;
        lock (fileLock)
        {
            var store = ReadStore();
            store[target] = password;
            WriteStore(store);
        }
        return true;
    }

    public bool Load()
    {
        var target = RequireTarget();
        lock (fileLock)
        {
            if (!ReadStore().TryGetValue(target, out var password))
            {
                return false;
            }
            SecurePassword = new NetworkCredential(string.Empty, password).SecurePassword;
            return true;
        }
    }

    public bool Exists()
    {
        var target = RequireTarget();
        lock (fileLock)
        {
            return ReadStore().ContainsKey(target);
        }
    }

    public bool Delete()
    {
        var target = RequireTarget();
        lock (fileLock)
        {
            var store = ReadStore();
            if (!store.Remove(target))
            {
                return false;
            }
            WriteStore(store);
            return true;
        }
    }

    private string RequireTarget() =>
        string.IsNullOrEmpty(Target) ? throw new InvalidOperationException("Target must be specified.") : Target;

    private static Dictionary<string, string> ReadStore() =>
        File.Exists(StoreFile)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(StoreFile)) ?? new()
            : new();

    private static void WriteStore(Dictionary<string, string> store)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(StoreFile)!);
        File.WriteAllText(StoreFile, JsonSerializer.Serialize(store));
    }
}
