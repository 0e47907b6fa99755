/*
 * Keeps passwords as generic credentials persisted on the local computer, using the key as the
 * credential target through the CredentialManagement library. Each operation catches its own
 * exceptions: NullReferenceException is ignored silently and any other exception is logged as a
 * warning rather than propagating to the caller.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;

using CredentialManagement;

using DeepL.Utilities.Logging;

namespace DeepL.Models.Cryptography;

internal class PasswordStorage : IPasswordStorage
{
    private readonly ILogger logger;

    public PasswordStorage(ILogger logger)
    {
        this.logger = logger;
    }

    public void Store(string key, SecureString password)
    {
        try
        {
            SecureCredential msCredential = new SecureCredential
            {
                SecurePassword = password,
                Target = key,
                Type = CredentialType.Generic,
                PersistanceType = PersistanceType.LocalComputer
            };
            msCredential.Save();
        } catch (NullReferenceException)
        {
        } catch (Exception e)
        {
            logger.Warning("Could not securely save: {Exception}", e);
        }
    }

    public SecureString? Load(string key)
    {
        try
        {
            SecureCredential msCredential = new SecureCredential();
            msCredential.Target = key;
            msCredential.Load();
            // The password is returned only when the credential exists; a missing credential or
            // any caught exception ends in null.
            if (msCredential.Exists())
            {
                return msCredential.SecurePassword;
            }
        } catch (NullReferenceException)
        {
        } catch (Exception e)
        {
            logger.Warning("Could not securely load: {Exception}", e);
        }
        return null;
    }
    public void Delete(string key)
    {
        try
        {
            var msCredential = new SecureCredential();
            msCredential.Target = key;
            // Checking Exists first makes deleting an absent key do nothing.
            if (msCredential.Exists())
            {
                msCredential.Delete();
            }
        } catch (NullReferenceException)
        {
        } catch (Exception e)
        {
            logger.Warning("Could not securely delete: {Exception}", e);
        }
    }
}
