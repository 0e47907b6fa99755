// Stand-in for the program's servers: one service of the stand-in server.
namespace StandIn;

/// <summary>
/// A service of the stand-in server; every implementation in this assembly is created and registered
/// by <see cref="StandInServer"/> before it starts.
/// </summary>
public interface IStandInService
{
    void Register(StandInServer server);
}
