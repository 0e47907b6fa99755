namespace DeepL.Models.RequestHeader;

/// <summary>
/// Names of the request headers the app sets.
/// </summary>
public static class RequestHeaderNames
{
    public const string UserAgent = "User-Agent";
    public const string InstanceId = "X-Instance-Id";
    public const string AppVersion = "X-App-Version";
}
