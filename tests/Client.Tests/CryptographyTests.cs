/*
 * Round-trips a log file through both hybrid encryption variants, checks that flipping one byte of
 * a GCM file makes decryption throw, and stores, loads and deletes a password. CreateKey gives
 * each test an RSA key, and WriteLogFile puts the input in a fresh temporary folder. Output
 * written next to the input therefore never meets another case's files.
 */
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using DeepL.Models.Cryptography;
using DeepL.Utilities.Logging;
using Xunit;

namespace Client.Tests;

public class CryptographyTests
{
    // The key container (CspParameters, PersistKeyInCsp) is Windows-only; elsewhere the key gets a plain RSA provider.
    private static ICryptographyKey CreateKey(AbstractCryptography cryptography)
    {
        if (OperatingSystem.IsWindows())
        {
            return cryptography.CreateKey();
        }
        // GetUninitializedObject makes the key without running any constructor. Reflection then
        // sets the backing field of the Rsa auto-property to a 2048-bit provider.
        var key = (HybridCryptographyRsaKey)RuntimeHelpers.GetUninitializedObject(typeof(HybridCryptographyRsaKey));
        typeof(HybridCryptographyRsaKey).GetField("<Rsa>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)!
            .SetValue(key, new RSACryptoServiceProvider(2048));
        return key;
    }

    private static string WriteLogFile(string text)
    {
        // Every call makes a new directory, so the decrypted.log written beside the input belongs
        // to one theory case only.
        var directory = Directory.CreateTempSubdirectory("client-tests-crypto-").FullName;
        var file = Path.Combine(directory, "app.log");
        File.WriteAllText(file, text);
        return file;
    }

    [Theory]
    [InlineData(typeof(HybridCryptographyAesCbc))]
    [InlineData(typeof(HybridCryptographyAesGcm))]
    public void EncryptedFileDecryptsToTheOriginal(Type variant)
    {
        var cryptography = (AbstractCryptography)Activator.CreateInstance(variant)!;
        var key = CreateKey(cryptography);
        // The non-ASCII characters check that multibyte UTF-8 survives the round trip. The 5000
        // extra characters make the content span many 16-byte AES blocks.
        var text = "2024-05-01 Started — Überprüfung 翻訳\n" + new string('x', 5000);
        var file = WriteLogFile(text);

        var encryptedFile = cryptography.EncryptFile(file, key);
        var decryptedFile = Path.Combine(Path.GetDirectoryName(file)!, "decrypted.log");
        cryptography.DecryptFile(encryptedFile, decryptedFile, key);

        // The ciphertext read back as text must differ from the input.
        Assert.NotEqual(text, File.ReadAllText(encryptedFile));
        Assert.Equal(text, File.ReadAllText(decryptedFile));
    }

    [Fact]
    public void TamperedGcmFileFailsToDecrypt()
    {
        var cryptography = new HybridCryptographyAesGcm();
        var key = CreateKey(cryptography);
        var encryptedFile = cryptography.EncryptFile(WriteLogFile("secret log line"), key);
        var data = File.ReadAllBytes(encryptedFile);
        // MaxSize is 16, so in a 100-byte file index 83 is flipped. Authentication must then fail
        // and surface as the library's cryptography exception.
        data[data.Length - AesGcm.TagByteSizes.MaxSize - 1] ^= 0x01; // last byte of the cipher data
        File.WriteAllBytes(encryptedFile, data);

        Assert.Throws<DeepLCryptographyException>(() =>
            cryptography.DecryptFile(encryptedFile, Path.ChangeExtension(encryptedFile, ".out"), key));
    }

    [Fact]
    public void StoredPasswordLoadsBackAndIsGoneAfterDelete()
    {
        var storage = new PasswordStorage(new TestLogger());
        // The GUID in "N" format is 32 hex digits, so the entry never matches one left by another
        // run.
        var target = "client-tests-" + Guid.NewGuid().ToString("N");

        // NetworkCredential turns the plain string into a SecureString, and the check further down
        // turns the loaded one back.
        storage.Store(target, new NetworkCredential(string.Empty, "p@ss wörd").SecurePassword);
        var loaded = storage.Load(target);
        storage.Delete(target);

        Assert.NotNull(loaded);
        Assert.Equal("p@ss wörd", new NetworkCredential(string.Empty, loaded).Password);
        // After Delete, loading the same target gives null.
        Assert.Null(storage.Load(target));
    }

}
