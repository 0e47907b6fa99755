using DeepL.Utilities.Performance;

namespace DeepL.Utilities.Sentry.Performance.NoOp
{
    internal sealed class NoOpPerformanceTransactionSpan : IPerformanceTransactionSpan
    {
        public void Finish(PerformanceTransactionStatusCode? status = null)
        {
        }

        public void Dispose()
        {
        }
    }
}
