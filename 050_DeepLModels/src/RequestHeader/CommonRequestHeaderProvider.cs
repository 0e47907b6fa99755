using System.Collections.Generic;
using DeepL.Models.App;

namespace DeepL.Models.RequestHeader;

/// <summary>
/// Tells the servers which installation and which version of the app sends the request.
/// </summary>
public sealed class CommonRequestHeaderProvider : ICommonRequestHeaderProvider
{
    private readonly IAppInfo appInfo;

    public CommonRequestHeaderProvider(IAppInfo appInfo)
    {
        this.appInfo = appInfo;
    }

    public IEnumerable<KeyValuePair<string, string>> GetCommonRequestHeaders()
    {
        yield return new KeyValuePair<string, string>(RequestHeaderNames.InstanceId, appInfo.InstanceId.ToString("d"));
        yield return new KeyValuePair<string, string>(RequestHeaderNames.AppVersion, appInfo.SemanticVersion);
    }
}
