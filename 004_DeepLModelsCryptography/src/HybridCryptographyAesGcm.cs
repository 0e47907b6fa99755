/*
 * Hybrid encryption using a random 256-bit AES-GCM key that is wrapped with the RSA key under OAEP
 * padding. Encrypt writes the wrapped key length and bytes, the nonce, the ciphertext length and
 * bytes, and the authentication tag in sequence. Decrypt reads the same fields in the same order
 * with ReadBytes, unwraps the key and decrypts while verifying the tag. Failures are rethrown as
 * DeepLCryptographyException.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DeepL.Models.Cryptography;

internal class HybridCryptographyAesGcm : AbstractCryptography
{

    public override byte[] Encrypt(string text, ICryptographyKey key)
    {
        if (key is not HybridCryptographyRsaKey rsaKey)
        {
            throw new DeepLCryptographyException("Invalid type of key: " + key.GetType().Name);
        }
        try
        {
            // Random key and nonce
            byte[] keyHead = new byte[256 / 8];
            RandomNumberGenerator.Fill(keyHead);
            // NonceByteSizes.MaxSize and TagByteSizes.MaxSize are 12 and 16 bytes; they are not
            // stored, so Decrypt must read back exactly these sizes.
            byte[] keyNonce = new byte[AesGcm.NonceByteSizes.MaxSize];
            RandomNumberGenerator.Fill(keyNonce);

            byte[] plainData = Encoding.UTF8.GetBytes(text);

            // Perform encryption
            byte[] cipherData = new byte[plainData.Length];
            byte[] keyTag = new byte[AesGcm.TagByteSizes.MaxSize];

            using AesGcm aesGcm = new AesGcm(keyHead, AesGcm.TagByteSizes.MaxSize);
            aesGcm.Encrypt(keyNonce, plainData, cipherData, keyTag);

            // Encrypt keyHead with RSA
            byte[] encryptedKeyHead = rsaKey.Rsa.Encrypt(keyHead, true); // OAEP padding

            // Combine all encrypted components
            using var outputMemoryStream = new MemoryStream();
            // Lengths are 4-byte BitConverter integers in the platform's byte order; with a
            // 4096-bit RSA key the output is 4 + 512 + 12 + 4 + n + 16 bytes for n plaintext
            // bytes.
            outputMemoryStream.Write(BitConverter.GetBytes(encryptedKeyHead.Length), 0, 4); // Length of encrypted key head
            outputMemoryStream.Write(encryptedKeyHead); // Encrypted key head
            outputMemoryStream.Write(keyNonce); // Nonce
            outputMemoryStream.Write(BitConverter.GetBytes(cipherData.Length), 0, 4); // Length of cipher
            outputMemoryStream.Write(cipherData); // Cipher Data
            outputMemoryStream.Write(keyTag); // Tag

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
            using var inputMemoryStream = new MemoryStream(encryptedData);
            
            // Read and decrypt the key head using RSA
            int encryptedKeyHeadLength = BitConverter.ToInt32(ReadBytes(inputMemoryStream, 4), 0);
            byte[] encryptedKeyHead = ReadBytes(inputMemoryStream, encryptedKeyHeadLength);
            byte[] decryptedKeyHead = rsaKey.Rsa.Decrypt(encryptedKeyHead, true); // OAEP padding

            // Read Nonce
            byte[] decryptedKeyNonce = ReadBytes(inputMemoryStream, AesGcm.NonceByteSizes.MaxSize);

            // Read cipher length and cipher data
            int cipherDataLength = BitConverter.ToInt32(ReadBytes(inputMemoryStream, 4), 0);
            byte[] cipherData = ReadBytes(inputMemoryStream, cipherDataLength);

            // Read tag
            byte[] decryptedKeyTag = ReadBytes(inputMemoryStream, AesGcm.TagByteSizes.MaxSize);

            // Perform decryption
            using var aesGcm = new AesGcm(decryptedKeyHead, AesGcm.TagByteSizes.MaxSize);
            byte[] decryptedPlainData = new byte[cipherDataLength];
            // AesGcm.Decrypt throws if the tag does not match the key, nonce and ciphertext, so
            // altered data raises an exception rather than returning text.
            aesGcm.Decrypt(decryptedKeyNonce, cipherData, decryptedKeyTag, decryptedPlainData);

            return Encoding.UTF8.GetString(decryptedPlainData);
        } catch (Exception ex)
        {
            throw new DeepLCryptographyException("Could not decrypt", ex);
        }
    }

}
