/*
 * Sends translation, rewrite and language-detection calls to the tooling JSON-RPC backend. Each
 * public operation validates its input and asks the request factory for a request aimed at the
 * endpoint URL current at call time. It then posts that request through the sender and hands the
 * response to the response factory. Translation and rewriting first make a sentence-split call,
 * whose result shapes both the jobs sent and the parsed result; if the split fails it yields null
 * and the operation continues. Endpoint URLs switch between standard and Pro variants as the
 * user's features change, through a subscription held until Dispose.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using DeepL.Models.Localization;
using DeepL.Models.Oidc.Api;
using DeepL.Models.Routing;
using DeepL.Models.Tooling;
using DeepL.Models.Tooling.Features;
using DeepL.Models.Write;
using DeepL.Rpc.Tooling.Dto.HandleJobs;
using DeepL.Rpc.Tooling.Dto.SplitIntoSentences;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Url;

namespace DeepL.Rpc.Tooling;

internal sealed class ToolingApiClient : IToolingApiClient, ITextLanguageDetector, IWriteRequester, IDisposable, IContainerInstance
{
    /// <summary>
    /// Languages accepted by RewriteTextAsync; CheckLanguage tests against this array through
    /// SupportedWriteLanguages.
    /// </summary>
    internal static CultureInfo[] WriteLanguages { get; } =
    [
        CultureInfos.English,
        CultureInfos.EnglishGb,
        CultureInfos.EnglishUs,
        CultureInfos.German,
        CultureInfos.Spanish,
        CultureInfos.French,
        CultureInfos.Italian,
        CultureInfos.Portuguese,
        CultureInfos.PortugueseBr,
        CultureInfos.PortuguesePt,
    ];

    /// <summary>
    /// Subset of WriteLanguages for which a style other than WriteStyle.None is accepted; French,
    /// for example, passes CheckLanguage but throws once a style is given.
    /// </summary>
    internal static CultureInfo[] WriteLanguagesWithStyles { get; } =
    [
        CultureInfos.English,
        CultureInfos.EnglishGb,
        CultureInfos.EnglishUs,
        CultureInfos.German,
    ];

    /// <summary>
    /// Holds the feature-change subscription made in the constructor, so Dispose can end it and the
    /// endpoint URLs stop being updated.
    /// </summary>
    private readonly CompositeDisposable compositeDisposable = [];

    private readonly IToolingApiClientRequestFactory toolingApiClientRequestFactory;
    private readonly IToolingApiClientResponseFactory toolingApiClientResponseFactory;
    private readonly IToolingApiClientRequestSender toolingApiClientRequestSender;

    private readonly ILogger logger;

    private readonly DeepL.Models.Oidc.Api.ICurrentUserFeatures currentUserFeatures;

    public ToolingApiClient(
        IToolingApiClientRequestFactory toolingApiClientRequestFactory,
        IToolingApiClientResponseFactory toolingApiClientResponseFactory,
        IToolingApiClientRequestSender toolingApiClientRequestSender,
        ICurrentUserFeatures currentUserFeatures,
        IRouteConfiguration routerConfiguration,
        ILogger logger)
    {
        this.toolingApiClientRequestFactory = toolingApiClientRequestFactory;
        this.logger = logger;
        this.toolingApiClientRequestSender = toolingApiClientRequestSender;
        this.toolingApiClientResponseFactory = toolingApiClientResponseFactory;
        this.currentUserFeatures = currentUserFeatures;

        // Gives both endpoint properties a value from the standard URLs before the subscription
        // below assigns them.
        TextTranslationEndpointUrl = routerConfiguration.TextTranslationUrl;
        WriteEndpointUrl = routerConfiguration.WriteUrl;

        // StartWith feeds the current features in first, so the Pro or standard choice is applied
        // for the present state and again on every change; Translator and Write are decided
        // independently of each other.
        currentUserFeatures.ObserveUserFeatureChanges
            .StartWith(currentUserFeatures.UserFeatures)
            .Subscribe((userFeatures) =>
            {
                TextTranslationEndpointUrl = userFeatures.IsUsingProAccessForProduct(UserProduct.Translator)
                    ? routerConfiguration.TextTranslationProUrl
                    : routerConfiguration.TextTranslationUrl;
                WriteEndpointUrl = userFeatures.IsUsingProAccessForProduct(UserProduct.Write)
                    ? routerConfiguration.WriteProUrl
                    : routerConfiguration.WriteUrl;
            }).DisposeLaterBy(compositeDisposable);
    }

    /// <summary>
    /// Text Translation Endpoint which is used for most api requests. This can either be the default Text
    /// Translation Url, or the Pro Text Translation Url, depending on user settings.
    /// </summary>
    public IUrl TextTranslationEndpointUrl { get; private set; }

    /// <summary>
    /// Write Endpoint which is used for write api requests. This can either be the default Write Url, of the
    /// Pro Write Url, depending on user settings.
    /// </summary>
    public IUrl WriteEndpointUrl { get; private set; }

    /// <summary>
    /// Detection reuses the split-text call, whose request asks for "auto" source language; the
    /// response factory reads the detected language from the split response.
    /// </summary>
    public async Task<DetectLanguageResult> DetectLanguageAsync(TextTranslationRequest translationRequest, CancellationToken cancellationToken = default)
    {
        var requestDto = toolingApiClientRequestFactory.CreateRequestForSplitTexts(TextTranslationEndpointUrl, translationRequest.SourceText);

        var responseDto = await toolingApiClientRequestSender.PostJsonRequestAsync<SplitIntoSentencesResponseDto>(requestDto, cancellationToken);

        return toolingApiClientResponseFactory.ParseDetectLanguageResponse(responseDto);
    }

    /// <summary>
    /// Detect the source language of the given text asynchronously
    /// </summary>
    public async Task<CultureInfo> TryDetectLanguageAsync(TextTranslationRequest translationRequest, TimeSpan? timeout = null)
    {
        // Every failure, including the timeout firing, is logged and turned into null, so callers
        // must handle a null culture.
        try
        {
            using var cancellationTokenSource = new CancellationTokenSource();
            // With no timeout given, the call is cancelled after one second.
            cancellationTokenSource.CancelAfter(timeout ?? TimeSpan.FromSeconds(1));

            var response = await DetectLanguageAsync(translationRequest, cancellationTokenSource.Token);

            return response.DetectedLanguage;
        }
        catch (Exception exception)
        {
            logger.Warning("Could not detect language: {Exception}", exception);
            return null;
        }
    }

    public async Task<TextTranslationResult> TranslateAsync(TextTranslationRequest translationRequest, CancellationToken cancellationToken = default)
    {
        // Checked against the Translator limit before any network call is made.
        CheckTextLength(translationRequest.SourceText, currentUserFeatures.UserFeatures.Translator.MaxCharacterCountPerRequest);

        // As for rewrites, a failed split sends the text as one job.
        var splitSentencesResponse = await SplitSentencesAsync(translationRequest.SourceText, cancellationToken);

        // The endpoint URL is read here, so a feature change between calls takes effect from the
        // next request.
        var requestDto = toolingApiClientRequestFactory.CreateRequestForTranslation(TextTranslationEndpointUrl, translationRequest, splitSentencesResponse);

        var responseDto = await toolingApiClientRequestSender.PostJsonRequestAsync<JsonHandleJobsResponseDto>(requestDto, cancellationToken);

        // The split response, possibly null, is passed on so the parser can rebuild line structure
        // from it.
        return toolingApiClientResponseFactory.ParseTextTranslationResponse(translationRequest.SourceText, translationRequest.TargetLanguage, responseDto, splitSentencesResponse);
    }

    public async Task<RewriteResponse> RewriteTextAsync(
        string text,
        CultureInfo language,
        WriteStyle writeStyle = WriteStyle.None,
        CancellationToken cancellationToken = default)
    {
        // Validate input
        CheckTextLength(text, currentUserFeatures.UserFeatures.Write.MaxCharactersCountPerRequest);
        // Validation runs in this order and sends nothing: length against the Write limit, then
        // language support, then style support, so an unsupported language reports that error
        // rather than the style error.
        CheckLanguage(language);
        CheckWriteStyleLanguage(language, writeStyle);

        // The split is made against the translation endpoint, not WriteEndpointUrl, and shapes
        // per-sentence jobs and the parsed result.
        var splitSentencesResponse = await SplitSentencesAsync(text, cancellationToken);

        var requestDto = toolingApiClientRequestFactory.CreateRequestForRewrite(WriteEndpointUrl, text, writeStyle, language, splitSentencesResponse);

        var responseDto = await toolingApiClientRequestSender.PostJsonRequestAsync<JsonHandleJobsResponseDto>(requestDto, cancellationToken);

        return toolingApiClientResponseFactory.ParseRewriteResponse(text, responseDto, splitSentencesResponse);
    }

    /// <summary>
    /// Compares UTF-16 code units: a text exactly at the limit passes, while 5001 characters
    /// against a limit of 5000 throws.
    /// </summary>
    private static void CheckTextLength(string text, int maxLength)
    {
        if (text.Length > maxLength)
        {
            throw new TextTooLongException(text.Length, maxLength);
        }
    }

    /// <summary>
    /// Contains uses CultureInfo equality, so the culture must equal one of the listed entries;
    /// Dutch, for example, throws.
    /// </summary>
    private void CheckLanguage(CultureInfo language)
    {
        if (!SupportedWriteLanguages.Contains(language))
        {
            throw new WriteLanguageNotSupportedException(language);
        }
    }

    /// <summary>
    /// WriteStyle.None skips this check, so every language that passed CheckLanguage may be
    /// rewritten without a style.
    /// </summary>
    private void CheckWriteStyleLanguage(CultureInfo language, WriteStyle writeStyle)
    {
        if (writeStyle != WriteStyle.None && !SupportedWriteLanguagesWithStyles.Contains(language))
        {
            throw new WriteLanguageDoesNotSupportStylesException(language, writeStyle);
        }
    }

    /// <summary>
    /// Both properties return the shared static arrays themselves, not copies.
    /// </summary>
    public CultureInfo[] SupportedWriteLanguages => WriteLanguages;

    public CultureInfo[] SupportedWriteLanguagesWithStyles => WriteLanguagesWithStyles;

    /// <summary>
    /// Shared by translation and rewrite. Every exception, cancellation included, is logged and
    /// becomes null, which makes the request factory fall back to a single whole-text job.
    /// </summary>
    private async Task<SplitIntoSentencesResponseDto> SplitSentencesAsync(
        string text,
        CancellationToken cancellationToken = default)
    {
        try
        {
            var requestDto = toolingApiClientRequestFactory.CreateRequestForSplitTexts(TextTranslationEndpointUrl, text);

            var rpcResponseDto =
                await toolingApiClientRequestSender.PostJsonRequestAsync<SplitIntoSentencesResponseDto>(
                    requestDto,
                    cancellationToken);

            // Unlike DetectLanguageAsync, which hands the whole response to the parser, this
            // returns only its Result member.
            return rpcResponseDto.Result;
        }
        catch (Exception exception)
        {
            logger.Warning("Could not split sentences first: {Exception}", exception);
            return null;
        }
    }

    /// <summary>
    /// Ends the feature subscription; the endpoint properties keep their last values.
    /// </summary>
    public void Dispose() => compositeDisposable.Dispose();
}
