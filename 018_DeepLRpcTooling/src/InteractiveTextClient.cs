using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using DeepL.Models.Tooling.Features;
using DeepL.Models.Write;
using DeepL.Rpc.Tooling.Dto.HandleJobs;
using DeepL.Utilities.DI;

namespace DeepL.Rpc.Tooling;

/// <summary>
/// The interactive text API used one shot: a rewrite is one request with the whole text as one
/// job, without splitting it into sentences first. It goes to the tooling API's endpoints, and
/// detection is the tooling API's single split request.
/// </summary>
internal sealed class InteractiveTextClient : IInteractiveTextClient, IContainerInstance
{
    private readonly ToolingApiClient toolingApiClient;
    private readonly IToolingApiClientRequestFactory toolingApiClientRequestFactory;
    private readonly IToolingApiClientResponseFactory toolingApiClientResponseFactory;
    private readonly IToolingApiClientRequestSender toolingApiClientRequestSender;

    public InteractiveTextClient(
        ToolingApiClient toolingApiClient,
        IToolingApiClientRequestFactory toolingApiClientRequestFactory,
        IToolingApiClientResponseFactory toolingApiClientResponseFactory,
        IToolingApiClientRequestSender toolingApiClientRequestSender)
    {
        this.toolingApiClient = toolingApiClient;
        this.toolingApiClientRequestFactory = toolingApiClientRequestFactory;
        this.toolingApiClientResponseFactory = toolingApiClientResponseFactory;
        this.toolingApiClientRequestSender = toolingApiClientRequestSender;
    }

    /// <summary>
    /// Both language lists come unchanged from the tooling client.
    /// </summary>
    public CultureInfo[] SupportedWriteLanguages => toolingApiClient.SupportedWriteLanguages;

    public CultureInfo[] SupportedWriteLanguagesWithStyles => toolingApiClient.SupportedWriteLanguagesWithStyles;

    /// <summary>
    /// Detection is delegated unchanged to the tooling client.
    /// </summary>
    public Task<DetectLanguageResult> DetectLanguageAsync(TextTranslationRequest translationRequest, CancellationToken cancellationToken = default)
        => toolingApiClient.DetectLanguageAsync(translationRequest, cancellationToken);

    /// <summary>
    /// Takes a timeout instead of a cancellation token. Its behavior on failure is the tooling
    /// client's.
    /// </summary>
    public Task<CultureInfo> TryDetectLanguageAsync(TextTranslationRequest translationRequest, TimeSpan? timeout = null)
        => toolingApiClient.TryDetectLanguageAsync(translationRequest, timeout);

    /// <summary>
    /// The token reaches only the HTTP post; building the request and parsing the reply run to
    /// completion.
    /// </summary>
    public async Task<RewriteResponse> RewriteTextAsync(string text, CultureInfo language, WriteStyle writeStyle = WriteStyle.None, CancellationToken cancellationToken = default)
    {
        // The whole text goes out as one job and is never split, so the request size grows with
        // the text.
        var requestDto = toolingApiClientRequestFactory.CreateRequestForRewrite(toolingApiClient.WriteEndpointUrl, text, writeStyle, language);

        // HTTP failures and JSON-RPC errors come out of the sender as exceptions. None are caught
        // here.
        var responseDto = await toolingApiClientRequestSender.PostJsonRequestAsync<JsonHandleJobsResponseDto>(requestDto, cancellationToken);

        // The original text is passed along with the reply; the third argument is null here.
        return toolingApiClientResponseFactory.ParseRewriteResponse(text, responseDto, null);
    }
}
