using DeepL.Utilities.Url;
using Grpc.Core;

namespace DeepL.Rpc
{
    /// <summary>
    /// The channel to a route's server, shared by all clients of that server.
    /// </summary>
    public interface IGrpcChannelProvider
    {
        CallInvoker GetCallInvoker(IUrl url);
    }
}
