/*
 * Holds a 4096-bit RSA key pair in an RSACryptoServiceProvider, either newly generated or imported
 * from RSA XML text, which the hybrid ciphers use to wrap and unwrap AES keys.
 */
using System.Security.Cryptography;

namespace DeepL.Models.Cryptography;

internal class HybridCryptographyRsaKey : ICryptographyKey
{
    public RSACryptoServiceProvider Rsa { get; }

    public HybridCryptographyRsaKey()
    {
        var cspParams = new CspParameters();
        Rsa = new RSACryptoServiceProvider(4096, cspParams) { PersistKeyInCsp = true };
    }

    internal HybridCryptographyRsaKey(string xmlText)
    {
        var cspParams = new CspParameters();
        Rsa = new RSACryptoServiceProvider(4096, cspParams);
        Rsa.FromXmlString(xmlText);
        Rsa.PersistKeyInCsp = true;
    }
}
