using System;

namespace DeepL.Utilities.Http
{
    /// <summary>
    /// A cookie as the app builds it; without Expires it lasts for the session.
    /// </summary>
    public sealed record HttpCookie : ICookie
    {
        public string Domain { get; init; } = string.Empty;
        public string Name { get; init; } = string.Empty;
        public string Path { get; init; } = "/";
        public string Value { get; init; } = string.Empty;
        public DateTime? Expires { get; init; }
        public bool HttpOnly { get; init; }
        public bool Discard { get; init; }
        public bool Secure { get; init; }
        public SameSiteMode SameSite { get; init; } = SameSiteMode.Default;
    }
}
