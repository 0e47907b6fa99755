using System;

namespace DeepL.Utilities.Http
{
    /// <summary>
    /// A cookie handed to the HTTP clients and the embedded browser.
    /// </summary>
    public interface ICookie
    {
        string Domain { get; }
        string Name { get; }
        string Path { get; }
        string Value { get; }
        DateTime? Expires { get; }
        bool HttpOnly { get; }
        bool Discard { get; }
        bool Secure { get; }
        SameSiteMode SameSite { get; }
    }
}
