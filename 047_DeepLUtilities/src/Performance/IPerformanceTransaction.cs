/*
 * Declares a disposable timed transaction that finishes with an optional status or an exception
 * and can open child spans.
 */
using System;

namespace DeepL.Utilities.Performance
{
    public interface IPerformanceTransaction : IDisposable
    {
        void Finish(PerformanceTransactionStatusCode? status = null);

        void Finish(Exception ex);

        IPerformanceTransactionSpan StartSpan(string operation);
    }
}
