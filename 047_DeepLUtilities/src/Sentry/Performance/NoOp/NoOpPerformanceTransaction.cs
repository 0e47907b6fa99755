using System;
using DeepL.Utilities.Performance;

namespace DeepL.Utilities.Sentry.Performance.NoOp
{
    /// <summary>
    /// A transaction that records nothing.
    /// </summary>
    public class NoOpPerformanceTransaction : IPerformanceTransaction
    {
        public void Finish(PerformanceTransactionStatusCode? status = null)
        {
        }

        public void Finish(Exception ex)
        {
        }

        public IPerformanceTransactionSpan StartSpan(string operation)
        {
            return new NoOpPerformanceTransactionSpan();
        }

        public void Dispose()
        {
        }
    }
}
