/*
 * gRPC client for the document translation service. A caller uploads a document to get a scheduler
 * id and key, starts translation with them, polls status, downloads the result, and may cancel or
 * read quotas. The id and key are base64 strings on the client side and raw bytes on the wire,
 * converted by CreateIds and at the end of UploadAsync. Most calls rethrow failures through
 * UnwrapException, so gRPC errors surface as DocumentTranslationRpcException.
 */
using System;
using System.Threading.Tasks;
using DeepL;
using DeepL.Models.DocumentTranslation;
using DeepL.Models.Oidc.Api;
using DeepL.Models.Routing;
using DeepL.PB.DocumentTranslation.V2;
using Google.Protobuf;
using Grpc.Core;
using DeepL.Utilities.DI;
using DeepL.Utilities.Url;
using System.IO;
using System.Reactive.Disposables;
using System.Threading;
using GrpcStatusCode = Grpc.Core.StatusCode;

namespace DeepL.Rpc.DocumentTranslation;

/// <summary>
/// The base class receives a factory that builds the generated client from a channel, plus the
/// endpoint URL, which DetermineEndpointUrl evaluates once when the instance is constructed.
/// </summary>
internal sealed class DocumentTranslate(
    CallContext.Factory callContextFactory,
    IGrpcChannelProvider grpcChannelProvider,
    IRouteConfigurationProvider routeConfigurationProvider,
    IInactiveSubscriptionChecker inactiveSubscriptionChecker,
    IUserProvider userProvider)
    : GrpcClientBase<DocumentTranslationService.DocumentTranslationServiceClient>(callContextFactory,
            grpcChannel => new DocumentTranslationService.DocumentTranslationServiceClient(grpcChannel),
            DetermineEndpointUrl(userProvider.CurrentUser, routeConfigurationProvider.RouteConfiguration),
            grpcChannelProvider),
        IDocumentTranslate, IContainerInstance
{
    private readonly DocumentStatusMapper documentStatusMapper = new();
    private readonly CompositeDisposable compositeDisposable = [];

    /// <summary>
    /// Upload chunk size: a 150000-byte file goes up as data chunks of 65536, 65536 and 18928 bytes
    /// after the header chunk.
    /// </summary>
    static readonly int bufferSize = 65536;
    static readonly int docTransTimeOutMinutes = 5;

    static IUrl DetermineEndpointUrl(IUser user, IRouteConfiguration routeConfiguration)
    {
        // Only signed-in, non-free users get the Pro URL; anonymous or free accounts use the
        // standard one.
        return !user.IsAnonymous && !user.IsFreeAccount
            ? routeConfiguration.DocumentTranslationProUrl
            : routeConfiguration.DocumentTranslationUrl;
    }

    public async Task<Quotas> GetQuotasAsync(CancellationToken cancel = default)
    {
        var response = await Client.GetQuotaInfoAsync(new(), Context.Metadata, GetDeadline(), cancel);
        return QuotasMapper.Map(response);
    }

    public async Task DownloadFileAsync(DocumentSchedulerKey documentSchedulerKey, Stream destination, CancellationToken cancel = default)
    {
        var ids = CreateIds(documentSchedulerKey);

        using var call = Client.ReceiveTranslatedDocument(ids, Context.Metadata, GetDeadline(), cancel);

        try
        {
            var response = call.ResponseStream;
            // Chunks other than data chunks are skipped; each data chunk is written and flushed
            // before the next one is read, so the destination fills incrementally.
            while (await response.MoveNext(cancel))
            {
                var chunk = response.Current;
                if (chunk.ChunkCase == ReceiveTranslatedDocumentResponseChunk.ChunkOneofCase.DataChunk)
                {
                    chunk.DataChunk.WriteTo(destination);
                    await destination.FlushAsync(cancel);
                }
            }
        }
        catch (Exception exception)
        {
            throw UnwrapException(exception);
        }
    }

    private static DocumentIdAndKey CreateIds(DocumentSchedulerKey documentSchedulerKey)
    {
        return new()
        {
            Id = ToByteString(documentSchedulerKey.Id),
            Key = ToByteString(documentSchedulerKey.Key)
        };

        static ByteString ToByteString(string encoded)
        {
            // The strings are base64, as UploadAsync returns them; a null becomes an empty byte
            // string, while malformed base64 makes Convert throw FormatException.
            return ByteString.CopyFrom(Convert.FromBase64String(encoded ?? ""));
        }
    }

    public async Task<DocumentStatus> GetStatusAsync(DocumentSchedulerKey documentSchedulerKey, CancellationToken cancel = default)
    {
        try
        {
            var ids = CreateIds(documentSchedulerKey);
            // The call is passed as a lambda so WithRetryForeverAsync can invoke it again; only
            // the status it finally returns is mapped.
            var translationStatus = await WithRetryForeverAsync(() => Client.GetTranslationStatusAsync(ids, Context.Metadata, GetDeadline(), cancel))
                .ConfigureAwait(false);
            return documentStatusMapper.Map(translationStatus);
        }
        catch (Exception exception)
        {
            throw UnwrapException(exception);
        }
    }

    public async Task<DocumentSchedulerKey> UploadAsync(Stream source, Document document, CancellationToken cancel = default)
    {
        // Upload does not start unless the subscription check returns OK, and this is reported as
        // Cancelled before any call is opened.
        if (await inactiveSubscriptionChecker.CheckAsync() != InactiveSubscriptionCheckResult.OK)
        {
            throw new DocumentTranslationRpcException(RpcExceptionStatusCode.Cancelled);
        }

        try
        {
            using var call = Client.AddDocument(Context.Metadata, GetDeadline(), cancel);

            var stream = call.RequestStream;
            // The header chunk goes first and announces the total size and the extension, so
            // source must be a stream whose Length is available.
            var headerChunk = new AddDocumentRequestChunk
            {
                HeaderChunk = new()
                {
                    DataSize = source.Length,
                    DocumentExtension = document.ExtensionWithoutPeriod,
                }
            };
            // The call carries the cancellation token; Grpc.Core's stream writes take none.
            await stream.WriteAsync(headerChunk);

            var buffer = new byte[bufferSize];
            int bytesRead;
            // ReadAsync returns 0 at end of stream, which ends the loop; a short read sends only
            // bytesRead bytes.
            while ((bytesRead = await source.ReadAsync(buffer, cancel)) >= 1)
            {
                var chunk = new AddDocumentRequestChunk { DataChunk = ByteString.CopyFrom(buffer, 0, bytesRead) };
                await stream.WriteAsync(chunk);
            }

            // Completing the request stream ends the upload; awaiting the call then yields the
            // server's response with the new id and key.
            await stream.CompleteAsync();

            var response = await call;
            // The raw id and key bytes are returned as base64, the form CreateIds decodes later.
            return new()
            {
                Id = response.IdAndKey.Id.ToBase64(),
                Key = response.IdAndKey.Key.ToBase64()
            };
        }
        catch (Exception exception)
        {
            throw UnwrapException(exception);
        }
    }

    public async Task StartTranslationAsync(Document document, CancellationToken cancel = default)
    {
        try
        {
            var ids = CreateIds(new DocumentSchedulerKey() { Id = document.SchedulerId, Key = document.SchedulerKey });

            // A termbase is attached only when both the termbase id and the dictionary id are set;
            // if either is missing, the request carries none.
            var hasTermbaseAndDictionaryId = document.TermbaseId is not null && document.TermbaseDictionaryId is not null;
            var termbase = !hasTermbaseAndDictionaryId
                ? null
                : new Termbase
                {
                    AccessToTermbase = new()
                    {
                        TermbaseId = ByteString.CopyFrom(document.TermbaseId.ToString()!, System.Text.Encoding.UTF8),
                        DictionaryId = document.TermbaseDictionaryId!.Value,
                    },
                };

            var request = new TranslateDocumentRequest
            {
                Formality = FormalityMapper.Map(document.Formality),
                IdAndKey = ids,
                Termbase = termbase,
                TargetLanguage = LanguageMapper.Map(document.TargetLanguage),
            };
            // An explicit source language is used only when automatic detection is off; a detected
            // source language, if present, is applied afterwards and so overrides it.
            if (document is { IsSourceLanguageAutomaticallyDetected: false, SourceLanguage: not null })
            {
                request.SourceLanguage = LanguageMapper.Map(document.SourceLanguage);
            }
            if (document.DetectedSourceLanguage is not null)
            {
                request.SourceLanguage = LanguageMapper.Map(document.DetectedSourceLanguage);
            }

            await Client.TranslateDocumentAsync(request, Context.Metadata, GetDeadline(), cancel);
        }
        catch (Exception exception)
        {
            throw UnwrapException(exception);
        }
    }

    public async Task CancelAsync(DocumentSchedulerKey documentSchedulerKey, CancellationToken cancel = default)
    {
        var ids = CreateIds(documentSchedulerKey);
        // Unlike the other calls, failures here are not passed through UnwrapException.
        await Client.CancelTranslationAsync(ids, Context.Metadata, GetDeadline(), cancel);
    }

    private static Exception UnwrapException(Exception e)
    {
        // An AggregateException is replaced by its inner exception when it has one; only an
        // RpcException is then converted, and other exceptions pass through unchanged.
        Exception exception = e is AggregateException ? e.InnerException ?? e : e;
        return exception is not RpcException rpcException ? exception : ToDocumentTranslationRpcException(rpcException);
    }

    private static DocumentTranslationRpcException ToDocumentTranslationRpcException(RpcException e)
    {
        // gRPC codes without an entry, such as Unavailable or DeadlineExceeded, become Undefined;
        // the original RpcException is kept as the inner exception along with its status detail.
        var code = e.StatusCode switch
        {
            GrpcStatusCode.Cancelled => RpcExceptionStatusCode.Cancelled,
            GrpcStatusCode.OutOfRange => RpcExceptionStatusCode.OutOfRange,
            GrpcStatusCode.PermissionDenied => RpcExceptionStatusCode.PermissionDenied,
            GrpcStatusCode.ResourceExhausted => RpcExceptionStatusCode.ResourceExhausted,
            GrpcStatusCode.InvalidArgument => RpcExceptionStatusCode.InvalidArgument,
            _ => RpcExceptionStatusCode.Undefined,
        };

        return new DocumentTranslationRpcException(code, e.Status.Detail, e);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Releases what the composite holds before the base class disposes of its own
            // resources.
            compositeDisposable.Dispose();
        }

        base.Dispose(disposing);
    }
}
