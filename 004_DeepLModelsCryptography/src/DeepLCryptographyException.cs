/*
 * Exception type the cryptography classes raise, often wrapping the underlying failure as the
 * inner exception.
 */
using System;

namespace DeepL.Models.Cryptography;

[Serializable]
public class DeepLCryptographyException : Exception
{
    public DeepLCryptographyException()
    {
    }

    public DeepLCryptographyException(string message)
        : base(message)
    {
    }

    public DeepLCryptographyException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
