/*
 * Declares a disposable child span that finishes with an optional status.
 */
using System;

namespace DeepL.Utilities.Performance
{
    public interface IPerformanceTransactionSpan : IDisposable
    {
        void Finish(PerformanceTransactionStatusCode? status = null);
    }
}
