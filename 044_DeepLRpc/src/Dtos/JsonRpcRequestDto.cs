using Newtonsoft.Json;

namespace DeepL.Rpc.Dtos
{
    /// <summary>
    /// A JSON-RPC 2.0 call: the method's name, its parameters and the id the answer repeats.
    /// </summary>
    internal sealed record JsonRpcRequestDto
    {
        [JsonProperty("jsonrpc")]
        public string JsonRpc { get; set; } = "2.0";

        [JsonProperty("method")]
        public string Method { get; set; } = string.Empty;

        [JsonProperty("params")]
        public object Params { get; set; } = new object();

        [JsonProperty("id")]
        public long Id { get; set; }
    }
}
