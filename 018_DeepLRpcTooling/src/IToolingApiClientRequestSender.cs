/*
 * Posts a built JSON-RPC request asynchronously, returning the reply with its result typed as T;
 * cancellation is optional.
 */
using System.Threading;
using System.Threading.Tasks;
using DeepL.Rpc.Dtos;
using DeepL.Rpc.Tooling.Dto;

namespace DeepL.Rpc.Tooling
{
    internal interface IToolingApiClientRequestSender
    {
        Task<JsonRpcResponseDto<T>> PostJsonRequestAsync<T>(
            IToolingJsonRpcRequest request,
            CancellationToken cancellationToken = default);
    }
}
