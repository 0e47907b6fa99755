using System.Collections.Generic;

namespace DeepL.Models.RequestHeader;

/// <summary>
/// The headers every request of the app carries, by name.
/// </summary>
public interface ICommonRequestHeaderProvider
{
    IEnumerable<KeyValuePair<string, string>> GetCommonRequestHeaders();
}
