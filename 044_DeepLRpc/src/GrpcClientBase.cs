using System;
using System.Threading.Tasks;
using DeepL.Utilities.Url;
using Grpc.Core;
using Polly;

namespace DeepL.Rpc
{
    /// <summary>
    /// Base of the app's gRPC clients: the generated client on the route's channel, the call context
    /// (metadata and log), a deadline per call and a retry for calls that must get through.
    /// </summary>
    public abstract class GrpcClientBase<TClient> : IDisposable
        where TClient : ClientBase<TClient>
    {
        /// <summary>
        /// The longest wait between two tries of WithRetryForeverAsync.
        /// </summary>
        private static readonly TimeSpan maxRetryDelay = TimeSpan.FromSeconds(30);

        protected GrpcClientBase(Func<CallInvoker, TClient> clientFactory, IUrl url, IGrpcClientBaseContext context)
            : this(context.CallContextFactory, clientFactory, url, context.GrpcChannelProvider)
        {
        }

        protected GrpcClientBase(
            CallContext.Factory callContextFactory,
            Func<CallInvoker, TClient> clientFactory,
            IUrl url,
            IGrpcChannelProvider grpcChannelProvider)
        {
            Context = callContextFactory();
            Client = clientFactory(grpcChannelProvider.GetCallInvoker(url));
        }

        protected TClient Client { get; }

        protected CallContext Context { get; }

        /// <summary>
        /// Time a call may take; each call's deadline is counted from its start.
        /// </summary>
        protected TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(5);

        protected DateTime GetDeadline()
        {
            return DateTime.UtcNow.Add(Timeout);
        }

        /// <summary>
        /// Tries the call until it succeeds while the server is unreachable, overloaded or too slow,
        /// waiting 1, 2, 4 … up to 30 seconds in between. Other failures, cancellation included,
        /// reach the caller.
        /// </summary>
        protected Task<TResponse> WithRetryForeverAsync<TResponse>(Func<AsyncUnaryCall<TResponse>> call)
        {
            return Policy
                .Handle<RpcException>(e => e.StatusCode is StatusCode.Unavailable or StatusCode.DeadlineExceeded or StatusCode.ResourceExhausted)
                .WaitAndRetryForeverAsync(
                    attempt => TimeSpan.FromSeconds(Math.Min(Math.Pow(2, attempt - 1), maxRetryDelay.TotalSeconds)),
                    (exception, delay) => Context.Logger.Warning(exception, "gRPC call failed, retrying in {Delay}", delay))
                .ExecuteAsync(async () => await call());
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
