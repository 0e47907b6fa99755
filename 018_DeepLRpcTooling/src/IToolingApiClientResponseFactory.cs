/*
 * Turns JSON-RPC replies into model results. A sentence-split reply yields language detection,
 * job-handling replies read with the source text and the earlier split reply yield a translation
 * or rewrite, and error replies become exceptions.
 */
using System.Globalization;
using DeepL.Models.Tooling.Features;
using DeepL.Models.Write;
using DeepL.Rpc.Dtos;
using DeepL.Rpc.Tooling.Dto.Error;
using DeepL.Rpc.Tooling.Dto.HandleJobs;
using DeepL.Rpc.Tooling.Dto.SplitIntoSentences;

namespace DeepL.Rpc.Tooling
{
    internal interface IToolingApiClientResponseFactory
    {
        DetectLanguageResult ParseDetectLanguageResponse(
            JsonRpcResponseDto<SplitIntoSentencesResponseDto> jsonRpcResponseDto);

        /// <summary>
        /// Takes the split reply alongside the job reply, so that reply must be kept from the
        /// earlier step.
        /// </summary>
        TextTranslationResult ParseTextTranslationResponse(
            string sourceText,
            CultureInfo targetLanguage,
            JsonRpcResponseDto<JsonHandleJobsResponseDto> jsonRpcResponseDto,
            SplitIntoSentencesResponseDto splitSentencesResponse
        );

        RewriteResponse ParseRewriteResponse(
            string sourceText,
            JsonRpcResponseDto<JsonHandleJobsResponseDto> jsonRpcResponseDto,
            SplitIntoSentencesResponseDto splitSentencesResponse
        );

        /// <summary>
        /// The exception a JSON-RPC error reply stands for.
        /// </summary>
        ToolingException ParseErrorResponse(JsonRpcErrorResponseDto jsonRpcErrorResponseDto);
    }
}
