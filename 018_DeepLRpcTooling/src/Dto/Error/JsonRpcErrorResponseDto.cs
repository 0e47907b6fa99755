/*
 * Newtonsoft.Json shape of a JSON-RPC error reply.
 */
using DeepL.Rpc.Dtos;
using Newtonsoft.Json;

namespace DeepL.Rpc.Tooling.Dto.Error
{
    internal sealed record JsonRpcErrorResponseDto
    {
        [JsonProperty("jsonrpc")]
        public string JsonRpc { get; set; } = string.Empty;

        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        /// Defaults keep Error non-null when the reply omits it.
        /// </summary>
        [JsonProperty("error")]
        public ErrorDto Error { get; set; } = new ErrorDto();
    }
}
