/*
 * Keeps one fixed transaction each for app start and time to interact, created with the manager,
 * hands out a new transaction on every StartTransaction call whatever the name and operation, and
 * wraps HTTP handlers so that requests reach the original unchanged.
 */
using System.Net.Http;
using DeepL.Utilities.Performance;

namespace DeepL.Utilities.Sentry.Performance.NoOp
{
    /// <summary>
    /// Performance tracing switched off: transactions measure nothing and HTTP handlers are passed
    /// through unchanged.
    /// </summary>
    public class NoOpPerformanceTransactionManager : IPerformanceTransactionManager
    {
        public IPerformanceTransaction AppTimeToInteractTransaction { get; } = new NoOpPerformanceTransaction();

        public IPerformanceTransaction AppStartTransaction { get; } = new NoOpPerformanceTransaction();

        public IPerformanceTransaction StartTransaction(string name, string operation)
        {
            return new NoOpPerformanceTransaction();
        }

        public DelegatingHandler DelegateHandler(HttpMessageHandler original)
        {
            // Disposing the returned wrapper also disposes original, because a DelegatingHandler
            // disposes its inner handler with itself.
            return new NoOpDelegatingHandler(original);
        }
    }
}
