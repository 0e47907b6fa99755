/*
 * Contract for a request: a target URL and its serialized JSON body.
 */
using DeepL.Utilities.Url;

namespace DeepL.Rpc.Tooling.Dto
{
    public interface IJsonRequestBase
    {
        IUrl Url { get; }

        string JsonContent { get; }
    }
}
