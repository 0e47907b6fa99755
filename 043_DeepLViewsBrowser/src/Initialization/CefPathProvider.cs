using System;
using DeepL.Utilities.DI;

namespace DeepL.Views.Browser.Initialization;

/// <summary>
/// The browser's files lie beside the program's.
/// </summary>
internal sealed class CefPathProvider : ICefPathProvider, IContainerInstance
{
    public string CefBasePath => System.AppContext.BaseDirectory;
}
