using DeepL.Utilities.Performance;

namespace DeepL.Utilities.Sentry.Performance.NoOp
{
    /// <summary>
    /// A span that records nothing.
    /// </summary>
    public class NoOpPerformanceTransactionSpan : IPerformanceTransactionSpan
    {
        public void Finish(PerformanceTransactionStatusCode? status = null)
        {
        }

        public void Dispose()
        {
        }
    }
}
