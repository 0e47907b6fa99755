namespace DeepL.Models.Cryptography;

/// <summary>
/// Determines whether RSA keys should be saved as private and public
/// or as public-only so they can't be used to decrypt messages.
/// </summary>
public enum SaveKeyOption
{
    /// <summary>
    /// Save the private parameters of the RSA key, so the key can be used for decryption.
    /// </summary>
    ForDecryptOnly = 0,
    /// <summary>
    /// Save only the public parameters of the RSA key, so the key can only be used for encryption
    /// and cannot be reversed back to the private key by an attacker.
    /// </summary>
    ForEncryptOnly = 1,
    /// <summary>
    /// Save both the private and public parameters of the key so it can be used for encryption and decryption.
    /// </summary>
    ForDecryptAndEncrypt = 2
}
