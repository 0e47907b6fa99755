namespace DeepL.Rpc.Tooling.Dto
{
    /// <summary>
    /// A JSON-RPC request to a tooling endpoint, its body ready to post.
    /// </summary>
    public interface IToolingJsonRpcRequest : IJsonRequestBase
    {
    }
}
