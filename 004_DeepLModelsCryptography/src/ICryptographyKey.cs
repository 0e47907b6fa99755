namespace DeepL.Models.Cryptography;

/// <summary>
/// A key made, saved and loaded by <see cref="ICryptography"/>.
/// </summary>
public interface ICryptographyKey
{
}
