namespace DeepL.Utilities.Http
{
    /// <summary>
    /// SameSite policy of a cookie.
    /// </summary>
    public enum SameSiteMode
    {
        Default
    }
}
