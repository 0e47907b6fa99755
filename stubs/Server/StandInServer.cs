// Stand-in for the program's servers: gRPC and JSON-RPC over HTTP on 127.0.0.1.
using System.Net;
using System.Text;
using Grpc.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIn;

/// <summary>
/// Serves gRPC on one port and HTTP (JSON-RPC by method name, or plain handlers by path) on another,
/// both on 127.0.0.1. Port 0 picks a free port.
/// </summary>
public sealed class StandInServer : IDisposable
{
    private readonly Grpc.Core.Server grpcServer;
    private HttpListener httpListener = new();
    private readonly bool httpPortChosen;
    private readonly Dictionary<Type, IStandInService> services = new();
    private readonly CancellationTokenSource stopping = new();

    public StandInServer(int grpcPort = 0, int httpPort = 0)
    {
        grpcServer = new Grpc.Core.Server { Ports = { new ServerPort("127.0.0.1", grpcPort, ServerCredentials.Insecure) } };
        httpPortChosen = httpPort == 0;
        HttpPort = httpPortChosen ? FreePort() : httpPort;
        foreach (Type type in typeof(StandInServer).Assembly.GetTypes()
                     .Where(t => typeof(IStandInService).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract))
        {
            var service = (IStandInService) Activator.CreateInstance(type)!;
            services[type] = service;
            service.Register(this);
        }
    }

    public int GrpcPort => grpcServer.Ports.First().BoundPort;
    public int HttpPort { get; private set; }
    public string HttpUrl => $"http://127.0.0.1:{HttpPort}/";

    /// <summary>JSON-RPC methods by name: params in, result out; a thrown <see cref="JsonRpcException"/> becomes the error.</summary>
    public Dictionary<string, Func<JToken?, object?>> JsonRpcMethods { get; } = new();

    /// <summary>Plain HTTP handlers by path (e.g. "/experiments"): request body in, JSON out.</summary>
    public Dictionary<string, Func<string, object?>> HttpRoutes { get; } = new();

    public void AddGrpcService(ServerServiceDefinition definition) => grpcServer.Services.Add(definition);

    public T Service<T>() where T : IStandInService => (T) services[typeof(T)];

    public StandInServer Start()
    {
        grpcServer.Start();
        // A free port found may be taken by another server before it is bound: then another is chosen.
        for (int attempt = 1; ; attempt++)
        {
            httpListener.Prefixes.Add($"http://127.0.0.1:{HttpPort}/");
            try
            {
                httpListener.Start();
                break;
            }
            catch (HttpListenerException) when (httpPortChosen && attempt < 10)
            {
                httpListener = new HttpListener();
                HttpPort = FreePort();
            }
        }
        _ = Task.Run(ServeHttpAsync);
        return this;
    }

    public void Dispose()
    {
        stopping.Cancel();
        httpListener.Close();
        grpcServer.KillAsync().Wait();
    }

    private async Task ServeHttpAsync()
    {
        while (!stopping.IsCancellationRequested)
        {
            HttpListenerContext context;
            try
            {
                context = await httpListener.GetContextAsync();
            }
            catch (Exception) when (stopping.IsCancellationRequested)
            {
                return;
            }
            _ = Task.Run(() => Answer(context));
        }
    }

    private void Answer(HttpListenerContext context)
    {
        string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
        object? answer;
        int status = 200;
        try
        {
            if (HttpRoutes.TryGetValue(context.Request.Url!.AbsolutePath, out var route))
            {
                answer = route(body);
            }
            else
            {
                answer = AnswerJsonRpc(JObject.Parse(body));
            }
        }
        catch (Exception ex)
        {
            status = 500;
            answer = new { error = ex.Message };
        }
        byte[] bytes = Encoding.UTF8.GetBytes(answer as string ?? JsonConvert.SerializeObject(answer));
        context.Response.StatusCode = status;
        context.Response.ContentType = "application/json";
        context.Response.OutputStream.Write(bytes);
        context.Response.Close();
    }

    private object AnswerJsonRpc(JObject request)
    {
        JToken? id = request["id"];
        string method = (string?) request["method"] ?? "";
        try
        {
            if (!JsonRpcMethods.TryGetValue(method, out var handler))
            {
                throw new JsonRpcException(-32601, "Method not found");
            }
            return new { jsonrpc = "2.0", id, result = handler(request["params"]) };
        }
        catch (JsonRpcException ex)
        {
            return new { jsonrpc = "2.0", id, error = new { code = ex.Code, message = ex.Message } };
        }
    }

    private static int FreePort()
    {
        var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint) listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
