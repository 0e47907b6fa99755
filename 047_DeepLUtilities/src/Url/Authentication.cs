namespace DeepL.Utilities.Url
{
    /// <summary>
    /// Credentials for an Authorization header: its scheme (e.g. "Basic") and parameter.
    /// </summary>
    public sealed record Authentication(string Scheme, string Parameter)
    {
        public static Authentication None { get; } = new(string.Empty, string.Empty);
    }
}
