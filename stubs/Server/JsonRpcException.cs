// Stand-in for the program's servers: a JSON-RPC error answer.
namespace StandIn;

public sealed class JsonRpcException(int code, string message) : Exception(message)
{
    public int Code { get; } = code;
}
