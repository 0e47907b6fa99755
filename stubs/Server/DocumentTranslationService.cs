// Stand-in for the program's servers: the document translation service (gRPC, 010's proto).
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;
using DeepL.PB.DocumentTranslation.Common;
using DeepL.PB.DocumentTranslation.V2;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using PbV2 = DeepL.PB.DocumentTranslation.V2;

namespace StandIn;

/// <summary>
/// Keeps uploaded documents in memory. A started translation is reported as translating for
/// <see cref="StatusQueriesUntilDone"/> status queries and done after that; the translated document is the uploaded one (a text file gets the
/// target language marked at its start). The account's documents in the billing period are counted
/// against <see cref="DocumentLimit"/>, and uploads are refused while <see cref="NonDownloadedLimit"/>
/// translated documents wait for download.
/// </summary>
public sealed class DocumentTranslationService : PbV2.DocumentTranslationService.DocumentTranslationServiceBase, IStandInService
{
    private readonly ConcurrentDictionary<string, StoredDocument> documents = new();

    public int DocumentLimit { get; set; } = 10;

    /// <summary>The document limit of the account's team; unset, the account has no team of its own and its own limit is sent.</summary>
    public int? TeamDocumentLimit { get; set; }

    public int NonDownloadedLimit { get; set; } = 10;

    /// <summary>How many status queries report a started translation as still translating.</summary>
    public int StatusQueriesUntilDone { get; set; } = 1;

    public int TranslatedDocumentCount { get; private set; }

    public IReadOnlyCollection<StoredDocument> Documents => documents.Values.ToList();

    public void Register(StandInServer server) => server.AddGrpcService(PbV2.DocumentTranslationService.BindService(this));

    public override Task<GetQuotaInfoResponse> GetQuotaInfo(GetQuotaInfoRequest request, ServerCallContext context)
    {
        DateTime now = DateTime.UtcNow;
        var start = new DateTime(now.Year, now.Month, 1, 0, 0, 0, DateTimeKind.Utc);
        return Task.FromResult(new GetQuotaInfoResponse
        {
            BillingPeriodStart = Timestamp.FromDateTime(start),
            BillingPeriodEnd = Timestamp.FromDateTime(start.AddMonths(1)),
            DocumentQuota = new DocumentQuota { AccountDocumentCount = TranslatedDocumentCount, AccountDocumentLimit = DocumentLimit, TeamDocumentLimit = TeamDocumentLimit ?? DocumentLimit },
        });
    }

    public override async Task<AddDocumentResponse> AddDocument(IAsyncStreamReader<AddDocumentRequestChunk> requestStream, ServerCallContext context)
    {
        if (documents.Values.Count(d => d.State == DocumentState.Done && !d.Downloaded) >= NonDownloadedLimit)
        {
            throw new RpcException(new Status(StatusCode.ResourceExhausted, "812_too_many_non_downloaded_documents"));
        }
        var document = new StoredDocument(RandomNumberGenerator.GetBytes(16), RandomNumberGenerator.GetBytes(16));
        var data = new MemoryStream();
        while (await requestStream.MoveNext())
        {
            AddDocumentRequestChunk chunk = requestStream.Current;
            if (chunk.ChunkCase == AddDocumentRequestChunk.ChunkOneofCase.HeaderChunk)
            {
                document.Extension = chunk.HeaderChunk.DocumentExtension ?? "";
                document.DeclaredSize = chunk.HeaderChunk.DataSize;
            }
            else
            {
                chunk.DataChunk.WriteTo(data);
            }
        }
        if (string.IsNullOrEmpty(document.Extension))
        {
            throw new RpcException(new Status(StatusCode.InvalidArgument, "310_invalid_or_missing_file_extension"));
        }
        if (data.Length != document.DeclaredSize)
        {
            throw new RpcException(new Status(StatusCode.InvalidArgument, "size differs from the header"));
        }
        document.Data = data.ToArray();
        documents[document.IdText] = document;
        return new AddDocumentResponse { IdAndKey = new DocumentIdAndKey { Id = ByteString.CopyFrom(document.Id), Key = ByteString.CopyFrom(document.Key) } };
    }

    public override Task<TranslateDocumentResponse> TranslateDocument(TranslateDocumentRequest request, ServerCallContext context)
    {
        StoredDocument document = Find(request.IdAndKey);
        if (TranslatedDocumentCount >= DocumentLimit)
        {
            throw new RpcException(new Status(StatusCode.ResourceExhausted, "800_free_user_limit_reached"));
        }
        document.TargetLanguage = request.TargetLanguage;
        document.Formality = request.Formality;
        document.TermbaseId = request.Termbase?.AccessToTermbase?.TermbaseId.ToStringUtf8();
        document.State = request.SourceLanguage != TranslationLanguage.Unspecified && request.SourceLanguage == request.TargetLanguage
            ? DocumentState.Failed
            : DocumentState.Translating;
        return Task.FromResult(new TranslateDocumentResponse());
    }

    public override Task<TranslationStatus> GetTranslationStatus(DocumentIdAndKey request, ServerCallContext context)
        => Task.FromResult(NextStatus(Find(request)));

    public override Task<GetTranslationStatusesResponse> GetTranslationStatuses(GetTranslationStatusesRequest request, ServerCallContext context)
    {
        var response = new GetTranslationStatusesResponse();
        foreach (DocumentIdAndKey idAndKey in request.DocumentIdsAndKeys)
        {
            response.IdsAndStatuses.Add(new IdAndTranslationStatus { Id = idAndKey.Id, Status = NextStatus(Find(idAndKey)) });
        }
        return Task.FromResult(response);
    }

    public override async Task ReceiveTranslatedDocument(DocumentIdAndKey request, IServerStreamWriter<ReceiveTranslatedDocumentResponseChunk> responseStream, ServerCallContext context)
    {
        StoredDocument document = Find(request);
        if (document.State != DocumentState.Done)
        {
            throw new RpcException(new Status(StatusCode.FailedPrecondition, "translation not done"));
        }
        byte[] translated = Translate(document);
        await responseStream.WriteAsync(new ReceiveTranslatedDocumentResponseChunk
        {
            HeaderChunk = new ReceiveTranslatedDocumentResponseHeader { DataSize = translated.Length, Language = document.TargetLanguage, DocumentExtension = document.Extension },
        });
        for (int offset = 0; offset < translated.Length; offset += 65536)
        {
            await responseStream.WriteAsync(new ReceiveTranslatedDocumentResponseChunk
            {
                DataChunk = ByteString.CopyFrom(translated, offset, Math.Min(65536, translated.Length - offset)),
            });
        }
        document.Downloaded = true;
    }

    public override Task<CancelTranslationResponse> CancelTranslation(DocumentIdAndKey request, ServerCallContext context)
    {
        StoredDocument document = Find(request);
        if (document.State is DocumentState.Uploaded or DocumentState.Translating)
        {
            document.State = DocumentState.Canceled;
        }
        return Task.FromResult(new CancelTranslationResponse());
    }

    private StoredDocument Find(DocumentIdAndKey idAndKey)
    {
        if (idAndKey is null
            || !documents.TryGetValue(Convert.ToBase64String(idAndKey.Id.ToByteArray()), out var document)
            || !document.Key.AsSpan().SequenceEqual(idAndKey.Key.Span))
        {
            throw new RpcException(new Status(StatusCode.NotFound, "document not found"));
        }
        return document;
    }

    private TranslationStatus NextStatus(StoredDocument document)
    {
        lock (document)
        {
            switch (document.State)
            {
                case DocumentState.Uploaded:
                    return new TranslationStatus { UnfinishedAnalysisStatus = new UnfinishedAnalysisStatus { StatusCode = UnfinishedAnalysisStatusCode.Queued } };
                case DocumentState.Translating when document.StatusQueries++ < StatusQueriesUntilDone:
                    return new TranslationStatus
                    {
                        UnfinishedTranslationStatus = new UnfinishedTranslationStatus { StatusCode = UnfinishedTranslationStatusCode.Translating, EstimatedRemainingDurationSeconds = 1 },
                    };
                case DocumentState.Translating:
                    document.State = DocumentState.Done;
                    TranslatedDocumentCount++;
                    return Done(document);
                case DocumentState.Done:
                    return Done(document);
                case DocumentState.Canceled:
                    return new TranslationStatus { CanceledTranslationStatus = new CanceledTranslationStatus() };
                default:
                    return new TranslationStatus
                    {
                        FailedTranslationStatus = new FailedTranslationStatus { ErrorCode = TranslationErrorCode.LanguagesEqual, ErrorMessage = "Source and target language are equal" },
                    };
            }
        }
    }

    private static TranslationStatus Done(StoredDocument document)
        => new() { SuccessfulTranslationStatus = new SuccessfulTranslationStatus { BillableCharacters = document.Data.Length } };

    private static byte[] Translate(StoredDocument document)
        => document.Extension.Equals("txt", StringComparison.OrdinalIgnoreCase)
            ? Encoding.UTF8.GetBytes($"[{document.TargetLanguage}] {Encoding.UTF8.GetString(document.Data)}")
            : document.Data;

    public enum DocumentState
    {
        Uploaded,
        Translating,
        Done,
        Failed,
        Canceled,
    }

    public sealed class StoredDocument(byte[] id, byte[] key)
    {
        public byte[] Id { get; } = id;
        public byte[] Key { get; } = key;
        public string IdText => Convert.ToBase64String(Id);
        public string Extension { get; set; } = "";
        public long DeclaredSize { get; set; }
        public byte[] Data { get; set; } = [];
        public TranslationLanguage TargetLanguage { get; set; }
        public Formality Formality { get; set; }
        public string? TermbaseId { get; set; }
        public DocumentState State { get; set; } = DocumentState.Uploaded;
        public int StatusQueries { get; set; }
        public bool Downloaded { get; set; }
    }
}
