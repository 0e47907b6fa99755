using System.Net.Http;

namespace DeepL.Utilities.Sentry.Performance.NoOp
{
    /// <summary>
    /// Passes every request to the inner handler unchanged.
    /// </summary>
    internal sealed class NoOpDelegatingHandler : DelegatingHandler
    {
        public NoOpDelegatingHandler(HttpMessageHandler innerHandler) : base(innerHandler)
        {
        }
    }
}
