namespace DeepL.Models.RequestHeader;

/// <summary>
/// Names of the request headers the app sets.
/// </summary>
public static class RequestHeaderNames
{
    public const string UserAgent = "User-Agent";
}
