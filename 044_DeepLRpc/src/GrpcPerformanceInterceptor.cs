/*
 * Times every gRPC client call as a performance transaction named after the full method name, and
 * ends it with a status derived from the call's outcome. Unary and client-streaming calls end
 * their transaction when the response completes. Blocking calls end theirs around the synchronous
 * call. Server-streaming and duplex calls are wrapped, so their transaction ends only when the
 * caller disposes the returned call. Map turns gRPC status codes into the transaction's own status
 * codes.
 */
using Grpc.Core;
using Grpc.Core.Interceptors;
using System;
using System.Diagnostics.CodeAnalysis;
using DeepL.Utilities.Performance;

namespace DeepL.Rpc
{
    /// <summary>
    /// Each override starts its transaction before calling the continuation, so the measured time
    /// includes the whole call.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class GrpcPerformanceInterceptor : Interceptor
    {
        private readonly IPerformanceTransactionManager performanceTransactionManager;

        public GrpcPerformanceInterceptor(IPerformanceTransactionManager performanceTransactionManager)
        {
            this.performanceTransactionManager = performanceTransactionManager;
        }

        public override AsyncUnaryCall<TResponse>
            AsyncUnaryCall<TRequest, TResponse>(
                TRequest request,
                ClientInterceptorContext<TRequest, TResponse> context,
                AsyncUnaryCallContinuation<TRequest, TResponse> continuation)
        {
            IPerformanceTransaction transaction =
                performanceTransactionManager.StartTransaction(context.Method.FullName, "grpc async unary call");
            AsyncUnaryCall<TResponse> response = continuation(request, context);
            // OnCompleted fires once the response task finishes, either with a result or with a
            // fault; the status is available by then and decides how the transaction ends.
            response.GetAwaiter().OnCompleted(() => transaction.Finish(Map(response.GetStatus().StatusCode)));
            return response;
        }

        public override TResponse BlockingUnaryCall<TRequest, TResponse>(
            TRequest request,
            ClientInterceptorContext<TRequest, TResponse> context,
            BlockingUnaryCallContinuation<TRequest, TResponse> continuation)
        {
            IPerformanceTransaction transaction =
                performanceTransactionManager.StartTransaction(context.Method.FullName, "grpc blocking unary call");
            try
            {
                var response = continuation(request, context);
                // Success ends without a status; an exception ends the transaction with that
                // exception, and throw; rethrows it with its original stack.
                transaction.Finish();
                return response;
            }
            catch (Exception e)
            {
                transaction.Finish(e);
                throw;
            }
        }

        public override AsyncClientStreamingCall<TRequest, TResponse>
            AsyncClientStreamingCall<TRequest, TResponse>(
                ClientInterceptorContext<TRequest, TResponse> context,
                AsyncClientStreamingCallContinuation<TRequest, TResponse> continuation)
        {
            IPerformanceTransaction transaction =
                performanceTransactionManager.StartTransaction(context.Method.FullName, "grpc async client streaming call");
            AsyncClientStreamingCall<TRequest, TResponse> response = continuation(context);
            // Same completion hook as for unary calls: the transaction ends when the single
            // response finishes.
            response.GetAwaiter().OnCompleted(() => transaction.Finish(Map(response.GetStatus().StatusCode)));
            return response;
        }

        public override AsyncServerStreamingCall<TResponse>
            AsyncServerStreamingCall<TRequest, TResponse>(
                TRequest request,
                ClientInterceptorContext<TRequest, TResponse> context,
                AsyncServerStreamingCallContinuation<TRequest, TResponse> continuation)
        {
            IPerformanceTransaction transaction =
                performanceTransactionManager.StartTransaction(context.Method.FullName, "grpc async server streaming call");
            // The catch only covers failures while starting the call; failures while reading the
            // stream surface later and end the transaction on dispose.
            try
            {
                AsyncServerStreamingCall<TResponse> response = continuation(request, context);
                // The wrapper passes the stream and headers straight through and only replaces the
                // dispose action, so the transaction stays open until the caller disposes the
                // call.
                return new AsyncServerStreamingCall<TResponse>(
                    response.ResponseStream,
                    response.ResponseHeadersAsync,
                    () => response.GetStatus(),
                    () => response.GetTrailers(),
                    () => DisposeAndFinish(response, response.GetStatus, transaction));
            }
            catch (Exception e)
            {
                transaction.Finish(e);
                throw;
            }
        }

        public override AsyncDuplexStreamingCall<TRequest, TResponse>
            AsyncDuplexStreamingCall<TRequest, TResponse>(
                ClientInterceptorContext<TRequest, TResponse> context,
                AsyncDuplexStreamingCallContinuation<TRequest, TResponse> continuation)
        {
            IPerformanceTransaction transaction =
                performanceTransactionManager.StartTransaction(context.Method.FullName, "grpc async duplex streaming call");
            try
            {
                AsyncDuplexStreamingCall<TRequest, TResponse> response = continuation(context);
                // Same wrapping as for server streaming, with the request stream passed through as
                // well.
                return new AsyncDuplexStreamingCall<TRequest, TResponse>(
                    response.RequestStream,
                    response.ResponseStream,
                    response.ResponseHeadersAsync,
                    () => response.GetStatus(),
                    () => response.GetTrailers(),
                    () => DisposeAndFinish(response, response.GetStatus, transaction));
            }
            catch (Exception e)
            {
                transaction.Finish(e);
                throw;
            }
        }

        /// <summary>
        /// Disposes the original call, then ends the transaction with its status, or as cancelled
        /// when the call was disposed before it finished and so has no status.
        /// </summary>
        private static void DisposeAndFinish(IDisposable call, Func<Status> getStatus, IPerformanceTransaction transaction)
        {
            // Disposing first cancels the call if it is still running, so the status read below
            // reflects that cancellation when it is available.
            call.Dispose();
            try
            {
                transaction.Finish(Map(getStatus().StatusCode));
            }
            catch (InvalidOperationException)
            {
                transaction.Finish(PerformanceTransactionStatusCode.Cancelled);
            }
        }

        /// <summary>
        /// Codes without their own case fall to UnknownError; for example StatusCode.NotFound or
        /// StatusCode.InvalidArgument both finish the transaction as UnknownError.
        /// </summary>
        private static PerformanceTransactionStatusCode Map(StatusCode code)
        {
            switch (code)
            {
                case StatusCode.OK:
                    return PerformanceTransactionStatusCode.Ok;
                case StatusCode.Cancelled:
                    return PerformanceTransactionStatusCode.Cancelled;
                case StatusCode.DeadlineExceeded:
                    return PerformanceTransactionStatusCode.DeadlineExceeded;
                case StatusCode.OutOfRange:
                    return PerformanceTransactionStatusCode.OutOfRange;
                case StatusCode.PermissionDenied:
                    return PerformanceTransactionStatusCode.PermissionDenied;
                case StatusCode.Unauthenticated:
                    return PerformanceTransactionStatusCode.Unauthenticated;
                case StatusCode.ResourceExhausted:
                    return PerformanceTransactionStatusCode.ResouceExhausted;
                case StatusCode.Unavailable:
                    return PerformanceTransactionStatusCode.Unavailable;
                case StatusCode.Internal:
                    return PerformanceTransactionStatusCode.Internal;
                case StatusCode.DataLoss:
                    return PerformanceTransactionStatusCode.DataLoss;
                default:
                    return PerformanceTransactionStatusCode.UnknownError;
            }
        }
    }
}
