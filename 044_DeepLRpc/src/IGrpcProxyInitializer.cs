using System;
using DeepL.Utilities.DI;

namespace DeepL.Rpc
{
    /// <summary>
    /// Puts the user's proxy into effect for gRPC while it lives; created before the first channel.
    /// </summary>
    public interface IGrpcProxyInitializer : IDisposable, IContainerInstance
    {
    }
}
