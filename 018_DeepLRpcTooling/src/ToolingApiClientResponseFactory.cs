using System.Globalization;
using DeepL.Models.Localization;
using DeepL.Models.Tooling.Features;
using DeepL.Models.Write;
using DeepL.Rpc.Dtos;
using DeepL.Rpc.Tooling.Dto.Error;
using DeepL.Rpc.Tooling.Dto.HandleJobs;
using DeepL.Rpc.Tooling.Dto.SplitIntoSentences;
using DeepL.Utilities.DI;

namespace DeepL.Rpc.Tooling;

/// <summary>
/// Turns tooling replies into the models' results; language codes (e.g. "EN") are resolved to
/// cultures, and JSON-RPC errors to the models' exceptions.
/// </summary>
internal sealed class ToolingApiClientResponseFactory : IToolingApiClientResponseFactory, IContainerInstance
{
    /// <summary>
    /// JSON-RPC error code of a request whose text is longer than the backend takes.
    /// </summary>
    internal const int TextTooLongErrorCode = 2001;

    /// <summary>
    /// JSON-RPC error code of a request past the user's usage limit.
    /// </summary>
    internal const int UsageLimitReachedErrorCode = 2002;

    private readonly ICultures cultures;

    public ToolingApiClientResponseFactory(ICultures cultures)
    {
        this.cultures = cultures;
    }

    public DetectLanguageResult ParseDetectLanguageResponse(JsonRpcResponseDto<SplitIntoSentencesResponseDto> jsonRpcResponseDto)
        => new(cultures.ResolveLanguageCode(jsonRpcResponseDto.Result.Lang.DetectedLanguage));

    public TextTranslationResult ParseTextTranslationResponse(
        string sourceText,
        CultureInfo targetLanguage,
        JsonRpcResponseDto<JsonHandleJobsResponseDto> jsonRpcResponseDto,
        SplitIntoSentencesResponseDto splitSentencesResponse)
        => new(
            cultures.ResolveLanguageCode(jsonRpcResponseDto.Result.SourceLanguage),
            targetLanguage,
            sourceText,
            ResultTextBuilder.BuildResultText(jsonRpcResponseDto.Result, splitSentencesResponse));

    public RewriteResponse ParseRewriteResponse(
        string sourceText,
        JsonRpcResponseDto<JsonHandleJobsResponseDto> jsonRpcResponseDto,
        SplitIntoSentencesResponseDto splitSentencesResponse)
        => new(
            cultures.ResolveLanguageCode(jsonRpcResponseDto.Result.SourceLanguage),
            sourceText,
            ResultTextBuilder.BuildResultText(jsonRpcResponseDto.Result, splitSentencesResponse));

    public ToolingException ParseErrorResponse(JsonRpcErrorResponseDto jsonRpcErrorResponseDto)
    {
        var error = jsonRpcErrorResponseDto.Error;
        var message = $"{error.Message} ({error.Code}) {error.Data.ErrorDetails}".TrimEnd();
        return error.Code switch
        {
            TextTooLongErrorCode => new TextTooLongException(message),
            UsageLimitReachedErrorCode => new UsageLimitReachedException(message),
            _ => new ToolingException(message),
        };
    }
}
