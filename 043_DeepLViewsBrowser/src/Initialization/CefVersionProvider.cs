using DeepL.Utilities.DI;

namespace DeepL.Views.Browser.Initialization;

/// <summary>
/// The version of the browser assemblies the program ships with.
/// </summary>
internal sealed class CefVersionProvider : ICefVersionProvider, IContainerInstance
{
    public string CefVersion { get; } = typeof(CefSharp.Cef).Assembly.GetName().Version?.ToString() ?? string.Empty;
}
