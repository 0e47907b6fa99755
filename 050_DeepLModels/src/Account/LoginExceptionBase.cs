using System;
using DeepL.Utilities.Logging;

namespace DeepL.Models.Account;

/// <summary>
/// Base of the sign-in and sign-out failures; each says how severely it is logged.
/// </summary>
public abstract class LoginExceptionBase : Exception
{
    protected LoginExceptionBase(string message, Severity logSeverity, Exception? innerException = null)
        : base(message, innerException)
    {
        LogSeverity = logSeverity;
    }

    public Severity LogSeverity { get; }
}
