/*
 * Declares two app-wide transactions, a way to start named ones, and wrapping an HTTP message
 * handler in a delegating handler.
 */
using System.Net.Http;

namespace DeepL.Utilities.Performance
{
    public interface IPerformanceTransactionManager
    {
        IPerformanceTransaction AppTimeToInteractTransaction { get; }
        IPerformanceTransaction AppStartTransaction { get; }

        IPerformanceTransaction StartTransaction(string name, string operation);
        DelegatingHandler DelegateHandler(HttpMessageHandler original);
    }
}
