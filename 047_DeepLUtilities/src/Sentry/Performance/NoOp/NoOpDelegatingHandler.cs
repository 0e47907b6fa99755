using System.Net.Http;

namespace DeepL.Utilities.Sentry.Performance.NoOp
{
    /// <summary>
    /// Hands every request to the inner handler unchanged.
    /// </summary>
    public class NoOpDelegatingHandler : DelegatingHandler
    {
        public NoOpDelegatingHandler(HttpMessageHandler innerHandler) : base(innerHandler)
        {
        }
    }
}
