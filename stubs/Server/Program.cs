// Stand-in for the program's servers, started by hand: dotnet run --project stubs/Server -- GRPC_PORT HTTP_PORT
using StandIn;

int grpcPort = args.Length > 0 ? int.Parse(args[0]) : 50051;
int httpPort = args.Length > 1 ? int.Parse(args[1]) : 8080;
using StandInServer server = new StandInServer(grpcPort, httpPort).Start();
Console.WriteLine($"gRPC on 127.0.0.1:{server.GrpcPort}, HTTP on {server.HttpUrl}; Ctrl+C stops.");
var stop = new ManualResetEventSlim();
Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
stop.Wait();
