/*
 * Base class for objects exposed to a browser page. BindToBrowser stores the browser owner,
 * subscribes to its status changes and registers this object under BoundObjectName. An active
 * status runs the initialization script inside a performance span, and any other status clears
 * IsBrowserInitialized. This class never sets the flag to true; derived classes do that once the
 * page confirms it is ready. Until then, EvaluateAsync and ExecuteAsync do nothing.
 */
using System.Threading.Tasks;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Performance;

namespace DeepL.ViewModels.Translator
{
    internal abstract class JavascriptBridge : IJavascriptBridge
    {
        private readonly FunctionScriptFormatter functionScriptFormatter;
        private readonly string initializeInterfaceScript;
        private readonly IPerformanceTransactionManager performanceTransactionManager;

        private IBrowserOwner? browserWindow;
        /// <summary>
        /// Set to true by derived classes and reset here when the browser becomes inactive; it
        /// gates every script call.
        /// </summary>
        protected bool IsBrowserInitialized;

        protected JavascriptBridge(string javascriptRepositoryName, string initializeInterfaceScript, string appInterfaceGetter, IPerformanceTransactionManager performanceTransactionManager, ILogger logger)
        {
            BoundObjectName = javascriptRepositoryName;
            this.initializeInterfaceScript = initializeInterfaceScript;
            this.performanceTransactionManager = performanceTransactionManager;
            // Turns a function name and its arguments into a call on the page object that
            // appInterfaceGetter returns.
            functionScriptFormatter = new FunctionScriptFormatter(appInterfaceGetter, logger);
        }

        public string BoundObjectName { get; }

        public void BindToBrowser(IBrowserOwner browserWnd)
        {
            browserWindow = browserWnd;
            browserWindow.BrowserStatusChanged += BrowserWindowStatusChanged;
            // Must run before any script call, because both call helpers need browserWindow.
            browserWindow.RegisterJavaScriptRepository(BoundObjectName, this, true);
        }

        /// <summary>
        /// Returns null when not initialized, when no browser is bound, when the call is
        /// unsuccessful, or when the result is not a T.
        /// </summary>
        protected async Task<T?> EvaluateAsync<T>(string functionName, params object[] parameters) where T : class
        {
            if (IsBrowserInitialized)
            {
                string script = functionScriptFormatter.GetFunctionScript(functionName, parameters);
                // With no bound browser, the fallback is an unsuccessful response, so the method
                // returns null.
                JavascriptResponse? jsResponse = await (browserWindow?.EvaluateJavaScriptAsync(script)
                                                     ?? Task.FromResult(new JavascriptResponse("", false, null!)));
                if (jsResponse?.Success == true && jsResponse.Result is T result)
                {
                    return result;
                }
            }
            return null;
        }

        protected async Task ExecuteAsync(string functionName, params object[] parameters)
        {
            if (IsBrowserInitialized)
            {
                string script = functionScriptFormatter.GetFunctionScript(functionName, parameters);
                // The response is discarded, so a failed page call is not reported to the caller.
                await (browserWindow?.ExecuteJavaScriptAsync(script) 
                       ?? Task.FromResult(new JavascriptResponse("", false, null!)));
            }
        }

        private async void BrowserWindowStatusChanged(object sender, BrowserStatusChangedEventArgs e)
        {
            if (e.Status.IsActive)
            {
                if (browserWindow != null)
                {
                    // Times the script run as a span of the app's time-to-interact transaction,
                    // which a derived class finishes.
                    using (performanceTransactionManager.AppTimeToInteractTransaction.StartSpan("Init Java Script"))
                    {
                        await browserWindow.ExecuteJavaScriptAsync(initializeInterfaceScript);
                    }
                }
            }
            else
            {
                // After this, calls are skipped until the page reports that it is initialized
                // again.
                IsBrowserInitialized = false;
            }
        }
    }
}
