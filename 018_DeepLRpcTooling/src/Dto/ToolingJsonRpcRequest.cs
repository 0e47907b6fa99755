using DeepL.Rpc.Dtos;
using DeepL.Utilities.Json;
using DeepL.Utilities.Url;

namespace DeepL.Rpc.Tooling.Dto
{
    /// <summary>
    /// Serializes the request once, as the tooling rules adjust it for its id.
    /// </summary>
    internal sealed class ToolingJsonRpcRequest : IToolingJsonRpcRequest
    {
        private static readonly JsonConvert jsonConverter = new(true);

        public ToolingJsonRpcRequest(IUrl url, JsonRpcRequestDto jsonRpcRequestDto, IToolingApiClientRules toolingApiClientRules)
        {
            Url = url;
            JsonContent = toolingApiClientRules.AdjustJsonContent(jsonRpcRequestDto.Id, jsonConverter.Serialize(jsonRpcRequestDto));
        }

        public IUrl Url { get; }

        public string JsonContent { get; }
    }
}
