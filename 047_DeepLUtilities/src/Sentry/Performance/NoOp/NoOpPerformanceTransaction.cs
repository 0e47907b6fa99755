using System;
using DeepL.Utilities.Performance;

namespace DeepL.Utilities.Sentry.Performance.NoOp
{
    internal sealed class NoOpPerformanceTransaction : IPerformanceTransaction
    {
        public void Finish(PerformanceTransactionStatusCode? status = null)
        {
        }

        public void Finish(Exception ex)
        {
        }

        public IPerformanceTransactionSpan StartSpan(string operation) => new NoOpPerformanceTransactionSpan();

        public void Dispose()
        {
        }
    }
}
