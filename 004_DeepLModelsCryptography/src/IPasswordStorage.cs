/*
 * Stores, loads and deletes secure passwords by string key.
 */
using System.Security;

namespace DeepL.Models.Cryptography;

public interface IPasswordStorage
{
    void Store(string key, SecureString password);
    SecureString? Load(string key);
    void Delete(string key);
}
