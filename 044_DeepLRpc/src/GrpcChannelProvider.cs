using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using DeepL.Utilities.DI;
using DeepL.Utilities.Url;
using Grpc.Core;
using Grpc.Core.Interceptors;

namespace DeepL.Rpc
{
    /// <summary>
    /// One Grpc.Core channel per server (scheme, host and port of the route), TLS for https. Calls
    /// pass the performance interceptor. The proxy initializer and the gRPC logger are taken first,
    /// because a channel reads the proxy variable and the log settings when it starts.
    /// </summary>
    internal sealed class GrpcChannelProvider : IGrpcChannelProvider, IContainerInstance, IDisposable
    {
        private readonly ConcurrentDictionary<string, Channel> channels = new();
        private readonly GrpcPerformanceInterceptor grpcPerformanceInterceptor;

        public GrpcChannelProvider(
            IGrpcProxyInitializer grpcProxyInitializer,
            IGrpcLogger grpcLogger,
            GrpcPerformanceInterceptor grpcPerformanceInterceptor)
        {
            this.grpcPerformanceInterceptor = grpcPerformanceInterceptor;
        }

        public CallInvoker GetCallInvoker(IUrl url)
        {
            var uri = new Uri(url.FullPath);
            Channel channel = channels.GetOrAdd(
                uri.GetLeftPart(UriPartial.Authority),
                _ => new Channel(
                    uri.Host,
                    uri.Port,
                    uri.Scheme == Uri.UriSchemeHttps ? new SslCredentials() : ChannelCredentials.Insecure));
            return channel.Intercept(grpcPerformanceInterceptor);
        }

        public void Dispose()
        {
            Task.WhenAll(channels.Values.Select(channel => channel.ShutdownAsync())).Wait();
        }
    }
}
