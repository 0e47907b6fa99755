using Newtonsoft.Json;

namespace DeepL.Rpc.Dtos
{
    /// <summary>
    /// A JSON-RPC 2.0 answer carrying a result; error answers are read as JsonRpcErrorResponseDto.
    /// </summary>
    internal sealed record JsonRpcResponseDto<T>
    {
        [JsonProperty("jsonrpc")]
        public string JsonRpc { get; set; } = string.Empty;

        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("result")]
        public T Result { get; set; } = default!;
    }
}
