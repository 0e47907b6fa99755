/*
 * Hybrid encryption that protects text with a fresh AES-256 key in CBC mode with PKCS7 padding and
 * wraps that key with the RSA key using OAEP. Encrypt writes a versioned header, the RSA-encrypted
 * AES key and the IV in front of the ciphertext. Decrypt reads the same layout back by absolute
 * offsets, unwraps the AES key and decrypts the rest. Any failure inside either method is rethrown
 * as DeepLCryptographyException with the original as inner exception.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DeepL.Models.Cryptography;

internal class HybridCryptographyAesCbc : AbstractCryptography
{
    /// <summary>
    /// Written as the first header field; Decrypt uses it to pick OAEP (above 0) or PKCS#1 v1.5
    /// padding when unwrapping the AES key.
    /// </summary>
    private const int cryptVersion = 1;
    public override byte[] Encrypt(string text, ICryptographyKey key)
    {
        if (key is not HybridCryptographyRsaKey rsaKey)
        {
            throw new DeepLCryptographyException("Invalid type of key: " + key.GetType().Name);
        }
        try
        {
            // AESでのデータ暗号化に使う鍵およびベクトルを作成する
            var encryptionAlgorithm = Aes.Create();
            encryptionAlgorithm.Padding = PaddingMode.PKCS7;
            encryptionAlgorithm.Mode = CipherMode.CBC;
            // Setting KeySize makes the instance use a new random 256-bit key, which both
            // CreateEncryptor and the RSA wrap below read.
            encryptionAlgorithm.KeySize = 256;
            var encryptor = encryptionAlgorithm.CreateEncryptor();

            // RSAで暗号化した共通鍵
            var encryptedKey = rsaKey.Rsa.Encrypt(encryptionAlgorithm.Key, true); // OAEP padding
            // With a 4096-bit RSA key the wrapped key is 512 bytes and the AES IV is 16 bytes,
            // giving a 12 + 512 + 16 = 540-byte prefix before the ciphertext.
            var encryptedKeyLength = encryptedKey.Length;
            // BitConverter uses the platform's byte order, so the stored lengths read back as
            // written only on a machine with the same endianness.
            var encryptedKeyLengthBytes = BitConverter.GetBytes(encryptedKeyLength);

            // AESの初期化ベクトル
            var initializationVectorLength = encryptionAlgorithm.IV.Length;
            var initializationVectorLengthBytes = BitConverter.GetBytes(initializationVectorLength);

            // Header (each length 4 bytes, read back in full by Decrypt)
            // offset from:         0    4                                8                    12
            //      description:   |Ver |Encryption Key Length-4bytes.   |IV Length-4bytes.   |Encrypted Key|IV|Data
            var encryptedVersionBytes = BitConverter.GetBytes(cryptVersion);

            using var outputMemoryStream = new MemoryStream();
            outputMemoryStream.Write(encryptedVersionBytes, 0, 4);
            outputMemoryStream.Write(encryptedKeyLengthBytes, 0, 4);
            outputMemoryStream.Write(initializationVectorLengthBytes, 0, 4);
            outputMemoryStream.Write(encryptedKey, 0, encryptedKeyLength);
            outputMemoryStream.Write(encryptionAlgorithm.IV, 0, initializationVectorLength);

            // Disposing the CryptoStream also closes outputMemoryStream, but MemoryStream.ToArray
            // still returns its contents after that.
            using (CryptoStream crypto = new CryptoStream(outputMemoryStream, encryptor, CryptoStreamMode.Write))
            {
                var raw = Encoding.UTF8.GetBytes(text);
                crypto.Write(raw, 0, raw.Length);
                // FlushFinalBlock writes the last padded block; an empty text still yields one
                // 16-byte block of padding.
                crypto.FlushFinalBlock();
            }
            return outputMemoryStream.ToArray();
        } catch (Exception ex)
        {
            throw new DeepLCryptographyException("Could not encrypt", ex);
        }
    }

    public override string Decrypt(byte[] encryptedData, ICryptographyKey key)
    {
        if (key is not HybridCryptographyRsaKey rsaKey)
        {
            throw new DeepLCryptographyException("Invalid type of key: " + key.GetType().Name);
        }
        try
        {
            var decryptionAlgorithm = Aes.Create();
            decryptionAlgorithm.Padding = PaddingMode.PKCS7;
            decryptionAlgorithm.Mode = CipherMode.CBC;
            decryptionAlgorithm.KeySize = 256;

            var encryptedKeyLengthBytes = new byte[4];
            var initializationVectorLengthBytes = new byte[4];
            var encryptionVersionBytes = new byte[4];

            using (var inputMemoryStream = new MemoryStream(encryptedData))
            {
                // Each header field is read at an absolute offset, matching the positions Encrypt
                // wrote them to.
                SeekAndRead(inputMemoryStream, 0, encryptionVersionBytes, 4);
                SeekAndRead(inputMemoryStream, 4, encryptedKeyLengthBytes, 4);
                SeekAndRead(inputMemoryStream, 8, initializationVectorLengthBytes, 4);
                var encryptedKeyLength = BitConverter.ToInt32(encryptedKeyLengthBytes, 0);
                var initializationVectorLength = BitConverter.ToInt32(initializationVectorLengthBytes, 0);
                var encryptionVersion = BitConverter.ToInt32(encryptionVersionBytes, 0);
                // blockSize is the full prefix length; with the 540-byte prefix above and 1000
                // bytes of input, encryptedLength is 460.
                var blockSize = encryptedKeyLength + initializationVectorLength + 4 + 4 + 4;
                var encryptedLength = (int)inputMemoryStream.Length - blockSize;
                var encryptedKey = new byte[encryptedKeyLength];
                var encryptedInitializationVector = new byte[initializationVectorLength];
                SeekAndRead(inputMemoryStream, 4 + 4 + 4, encryptedKey, encryptedKeyLength);
                SeekAndRead(inputMemoryStream, 4 + 4 + 4 + encryptedKeyLength, encryptedInitializationVector, initializationVectorLength);

                // Version 1 data written by Encrypt uses OAEP; a version of 0 or less selects
                // PKCS#1 v1.5 padding instead.
                var decryptedKey = rsaKey.Rsa.Decrypt(encryptedKey, encryptionVersion > 0); // OAEP padding
                // The key and IV passed here replace the random ones the algorithm object
                // generated.
                var decryptor = decryptionAlgorithm.CreateDecryptor(decryptedKey, encryptedInitializationVector);

                using var outputMemoryStream = new MemoryStream();
                var decryptedData = new byte[encryptedLength];
                inputMemoryStream.Seek(blockSize, SeekOrigin.Begin);

                byte[] decryptedBytes;
                using (CryptoStream crypto = new CryptoStream(outputMemoryStream, decryptor, CryptoStreamMode.Write))
                {
                    // Read returns the remaining ciphertext, which CryptoStream decrypts; the
                    // PKCS7 padding is checked and stripped at FlushFinalBlock.
                    var decryptedLength = inputMemoryStream.Read(decryptedData, 0, encryptedLength);
                    crypto.Write(decryptedData, 0, decryptedLength);
                    crypto.FlushFinalBlock();
                }
                decryptedBytes = outputMemoryStream.ToArray();
                return Encoding.UTF8.GetString(decryptedBytes);
            }
        } catch (Exception ex)
        {
            throw new DeepLCryptographyException("Could not decrypt", ex);
        }
    }

}
