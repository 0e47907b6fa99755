// Stand-in for the program's servers: the A/B experimentation service, answering with the experiments it is given.
using Newtonsoft.Json.Linq;

namespace StandIn;

public sealed class ExperimentsService : IStandInService
{
    /// <summary>The experiments the service assigns, e.g. { id, name, variant, breakout, type }.</summary>
    public List<object> Experiments { get; } = new();

    /// <summary>The parameters of each call: the instance id and the caller's local experiments.</summary>
    public List<JToken?> Calls { get; } = new();

    public void Register(StandInServer server) => server.JsonRpcMethods["getExperiments"] = parameters =>
    {
        lock (Calls)
        {
            Calls.Add(parameters);
        }
        return Experiments;
    };
}
