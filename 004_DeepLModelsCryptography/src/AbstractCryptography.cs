/*
 * Supplies the RSA key handling and file wrappers shared by the hybrid ciphers, so subclasses only
 * implement Encrypt and Decrypt. CreateKey and LoadKey both produce HybridCryptographyRsaKey, the
 * only key type SaveKey accepts, and keys are stored as RSA XML text. EncryptFile and DecryptFile
 * read a file, pass its contents through the subclass cipher and write the result. The two stream
 * helpers let subclasses parse their binary layouts and fail on short input.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace DeepL.Models.Cryptography;

internal abstract class AbstractCryptography : ICryptography
{
    public abstract byte[] Encrypt(string text, ICryptographyKey key);
    public abstract string Decrypt(byte[] encryptedData, ICryptographyKey key);

    public ICryptographyKey CreateKey() => new HybridCryptographyRsaKey();

    public ICryptographyKey LoadKey(string filename) => new HybridCryptographyRsaKey(File.ReadAllText(filename));

    public void SaveKey(ICryptographyKey key, string filename, SaveKeyOption saveKeyOption)
    {
        if (key is not HybridCryptographyRsaKey rsaKey)
        {
            throw new DeepLCryptographyException("Invalid type of key: " + key.GetType().Name);
        }

        // Only ForEncryptOnly drops the private parameters; ForDecryptOnly and
        // ForDecryptAndEncrypt both write the full key pair, so either saved file can decrypt.
        var includePrivateParameters = saveKeyOption != SaveKeyOption.ForEncryptOnly;
        File.WriteAllText(filename, rsaKey.Rsa.ToXmlString(includePrivateParameters));
    }

    public string EncryptFile(string filename, ICryptographyKey key)
    {
        // For "app.log" the temporary copy is "app.log.cpy" and the output below is "app.enc";
        // File.Copy without overwrite throws if the copy name already exists.
        var copyName = Path.ChangeExtension(filename, ".log.cpy");
        try
        {
            File.Copy(filename, copyName);

            var logData = File.ReadAllText(copyName);
            var encryptedData = Encrypt(logData, key);

            var encryptedFilename = Path.ChangeExtension(filename, ".enc");
            File.WriteAllBytes(encryptedFilename, encryptedData);
            return encryptedFilename;
        }
        finally
        {
            try
            {
                // Failures removing the copy are swallowed, so they neither replace the returned
                // filename nor mask an exception already propagating.
                File.Delete(copyName);
            }
            catch // intentionally left blank
            {
            }
        }
    }


    public void DecryptFile(string encryptedFilename, string destinationFile, ICryptographyKey key)
    {
        var logData = File.ReadAllBytes(encryptedFilename);
        var decryptedLogData = Decrypt(logData, key);
        File.WriteAllText(destinationFile, decryptedLogData);
    }


    protected static void SeekAndRead(Stream inputMemoryStream, int seekTo, byte[] buffer, int length)
    {
        inputMemoryStream.Seek(seekTo, SeekOrigin.Begin);
        // A single Read call is relied on; any shortfall, such as a header length pointing past
        // the end of the data, becomes a DeepLCryptographyException.
        var bytesRead = inputMemoryStream.Read(buffer, 0, length);
        if (bytesRead != length)
        {
            throw new DeepLCryptographyException($"Read less bytes than expected ({bytesRead} instead of {length})");
        }
    }

    protected static byte[] ReadBytes(Stream inputMemoryStream, int length)
    {
        var buffer = new byte[length];
        var bytesRead = inputMemoryStream.Read(buffer, 0, buffer.Length);
        if (bytesRead != buffer.Length)
        {
            throw new DeepLCryptographyException($"Read less bytes than expected ({bytesRead} instead of {buffer.Length})");
        }
        return buffer;
    }
}
