/*
 * Sends the locally known experiments and the app instance's id to the experimentation route as
 * one JSON-RPC "getExperiments" request, and returns the experiments in the answer's result.
 */
using System.Collections.Immutable;
using System.Text;
using DeepL.Models.ABExperimentation;
using DeepL.Models.Routing;
using DeepL.Rpc.Dtos;
using DeepL.Utilities.Json;

namespace DeepL.Rpc.ABExperimentation;

/// <summary>
/// Asks the experimentation service, as a JSON-RPC POST to its route, which variants the user gets.
/// </summary>
internal sealed class AbExperimentationRpc(Func<IHttpClientBuilder> httpClientBuilderFactory, IRoutesConfig routesConfig)
    : IAbExperimentationRpc
{
    private static readonly JsonConvert jsonConverter = new(true);
    /// <summary>
    /// Each instance builds its HttpClient configuration once, without the session cookie.
    /// CurrentHttpClient is read at each call because the build replaces its client when the user
    /// or the proxy settings change.
    /// </summary>
    private readonly IHttpClientBuild httpClientBuild = httpClientBuilderFactory().WithoutSessionCookie().Create();

    public async Task<IImmutableList<IAbExperiment>> GetExperimentsAsync(IImmutableList<IAbExperiment> localExperiments, Guid instanceId)
    {
        var request = new JsonRpcRequestDto
        {
            Method = "getExperiments",
            Params = new { instanceId, experiments = localExperiments },
            Id = 1
        };
        using var content = new StringContent(jsonConverter.Serialize(request), Encoding.UTF8, "application/json");
        using var response = await httpClientBuild.CurrentHttpClient.PostAsync(routesConfig.ABExperimentation, content).ConfigureAwait(false);
        // A non-success status throws here, before the body is read.
        response.EnsureSuccessStatusCode();
        var result = jsonConverter.Deserialize<JsonRpcResponseDto<List<AbExperiment>>>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
        // A missing answer or result gives an empty list instead of null.
        return (result?.Result ?? []).ToImmutableList<IAbExperiment>();
    }
}
