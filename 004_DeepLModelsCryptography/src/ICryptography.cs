/*
 * Contract for hybrid text and file encryption: create, load or save an RSA key, then encrypt or
 * decrypt strings or files with it.
 */
namespace DeepL.Models.Cryptography;

public interface ICryptography
{
    ICryptographyKey CreateKey();

    ICryptographyKey LoadKey(string filename);
    void SaveKey(ICryptographyKey key, string filename, SaveKeyOption saveKeyOption);

    byte[] Encrypt(string text, ICryptographyKey key);
    string EncryptFile(string filename, ICryptographyKey key);
    string Decrypt(byte[] encryptedData, ICryptographyKey key);
    void DecryptFile(string encryptedFilename, string destinationFile, ICryptographyKey key);
}
