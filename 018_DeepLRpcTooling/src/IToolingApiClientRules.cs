/*
 * Policy hooks a client consults to prepare HTTP calls and payloads.
 */
using System.Net.Http;

namespace DeepL.Rpc.Tooling
{
    public interface IToolingApiClientRules
    {
        string AdjustJsonContent(long id, string jsonContent);

        void SetupHttpClient(HttpClient httpClient);

        string CheckUrl(string url);

        long CreateId();

        /// <summary>
        /// The timestamp derives from the texts given.
        /// </summary>
        long GenerateTimestamp(string[] texts);
    }
}
