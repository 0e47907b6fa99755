/*
 * Builds JSON-RPC requests, each aimed at a caller-given URL: one splits source text, the others
 * translate a text request or rewrite text in a given style and language.
 */
using System.Globalization;
using DeepL.Models.Tooling.Features;
using DeepL.Models.Write;
using DeepL.Rpc.Tooling.Dto;
using DeepL.Utilities.Url;
using DeepL.Rpc.Tooling.Dto.SplitIntoSentences;

namespace DeepL.Rpc.Tooling
{
    internal interface IToolingApiClientRequestFactory
    {
        IToolingJsonRpcRequest CreateRequestForSplitTexts(IUrl url, string sourceText);

        /// <summary>
        /// An earlier split reply may be passed in; it defaults to null when the caller has none.
        /// </summary>
        IToolingJsonRpcRequest CreateRequestForTranslation(
            IUrl url,
            TextTranslationRequest translationRequest,
            SplitIntoSentencesResponseDto? splitIntoSentencesResponseDto = null
        );

        /// <summary>
        /// Like translation, rewriting can reuse an optional split reply.
        /// </summary>
        IToolingJsonRpcRequest
            CreateRequestForRewrite(
                IUrl url,
                string text,
                WriteStyle writeStyle,
                CultureInfo language,
                SplitIntoSentencesResponseDto? splitIntoSentencesResponseDto = null
        );
    }
}
