using CefSharp;
using DeepL.Utilities.Logging;

namespace DeepL.Views.Browser;

public interface IDeepLRequestHandler : IRequestHandler
{
    /// <summary>
    /// Set by the browser the handler is given to.
    /// </summary>
    ILogger Logger { get; set; }
}
