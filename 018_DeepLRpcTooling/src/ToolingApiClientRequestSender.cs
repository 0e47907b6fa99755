using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DeepL.Rpc.Dtos;
using DeepL.Rpc.Tooling.Dto;
using DeepL.Rpc.Tooling.Dto.Error;
using DeepL.Utilities.DI;
using DeepL.Utilities.Json;
using Newtonsoft.Json.Linq;

namespace DeepL.Rpc.Tooling;

/// <summary>
/// Posts tooling requests through one HTTP client set up by the tooling rules. A JSON-RPC error
/// reply is thrown as the exception the response factory names for it.
/// </summary>
internal sealed class ToolingApiClientRequestSender : IToolingApiClientRequestSender, IContainerInstance
{
    private static readonly JsonConvert jsonConverter = new(true);

    private readonly IToolingApiClientRules toolingApiClientRules;
    private readonly IToolingApiClientResponseFactory toolingApiClientResponseFactory;
    private readonly IHttpClientBuild httpClientBuild;

    public ToolingApiClientRequestSender(
        Func<IHttpClientBuilder> httpClientBuilderFactory,
        IToolingApiClientRules toolingApiClientRules,
        IToolingApiClientResponseFactory toolingApiClientResponseFactory)
    {
        this.toolingApiClientRules = toolingApiClientRules;
        this.toolingApiClientResponseFactory = toolingApiClientResponseFactory;
        // The HTTP client is built once per sender, without the common request headers, and
        // configured by the tooling rules.
        httpClientBuild = httpClientBuilderFactory()
                          .WithoutCommonRequestHeader()
                          .WithHttpClient(toolingApiClientRules.SetupHttpClient)
                          .Create();
    }

    public async Task<JsonRpcResponseDto<T>> PostJsonRequestAsync<T>(IToolingJsonRpcRequest request, CancellationToken cancellationToken = default)
    {
        // Both the content and the response are disposed when the method returns.
        using var content = new StringContent(request.JsonContent, Encoding.UTF8, "application/json");
        // The URL goes through the rules' CheckUrl before the post.
        using var response = await httpClientBuild.CurrentHttpClient
                                                  .PostAsync(toolingApiClientRules.CheckUrl(request.Url.FullPathWithQuery), content, cancellationToken)
                                                  .ConfigureAwait(false);
        // A non-success status throws HttpRequestException before the body is read. JSON-RPC
        // errors are therefore parsed only from 2xx replies.
        response.EnsureSuccessStatusCode();
        var body = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);

        // A JSON-RPC error can arrive with status 200, so the body is checked for an error object.
        // A body that is not a JSON object makes JObject.Parse throw.
        if (JObject.Parse(body)["error"] is JObject)
        {
            // The factory only builds the exception; it is thrown here.
            throw toolingApiClientResponseFactory.ParseErrorResponse(jsonConverter.Deserialize<JsonRpcErrorResponseDto>(body));
        }

        return jsonConverter.Deserialize<JsonRpcResponseDto<T>>(body);
    }
}
