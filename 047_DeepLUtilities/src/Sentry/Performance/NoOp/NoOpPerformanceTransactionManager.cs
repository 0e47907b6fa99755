using System.Net.Http;
using DeepL.Utilities.Performance;

namespace DeepL.Utilities.Sentry.Performance.NoOp
{
    /// <summary>
    /// Measures nothing: transactions and spans do nothing, and HTTP requests go straight to the
    /// original handler.
    /// </summary>
    internal sealed class NoOpPerformanceTransactionManager : IPerformanceTransactionManager
    {
        public IPerformanceTransaction AppTimeToInteractTransaction { get; } = new NoOpPerformanceTransaction();
        public IPerformanceTransaction AppStartTransaction { get; } = new NoOpPerformanceTransaction();

        public IPerformanceTransaction StartTransaction(string name, string operation) => new NoOpPerformanceTransaction();

        public DelegatingHandler DelegateHandler(HttpMessageHandler original) => new NoOpDelegatingHandler(original);
    }
}
