/*
 * Bundles the call-context factory and the channel provider so that a gRPC client's constructor
 * takes one argument. GrpcClientBase unpacks both and calls the factory once per client.
 */
namespace DeepL.Rpc
{
    internal sealed class GrpcClientBaseContext : IGrpcClientBaseContext
    {
        public GrpcClientBaseContext(CallContext.Factory callContextFactory, IGrpcChannelProvider grpcChannelProvider)
        {
            CallContextFactory = callContextFactory;
            GrpcChannelProvider = grpcChannelProvider;
        }

        public CallContext.Factory CallContextFactory { get; }

        public IGrpcChannelProvider GrpcChannelProvider { get; }
    }
}
