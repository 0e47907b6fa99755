using System;
using DeepL.Utilities.DI;

namespace DeepL.Rpc
{
    /// <summary>
    /// gRPC's own logging, written into the app's log while active.
    /// </summary>
    public interface IGrpcLogger : IDisposable, IContainerInstance
    {
        void Activate();

        void Deactivate();
    }
}
