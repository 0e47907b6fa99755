using DeepL.Utilities.DI;

namespace DeepL.Views.Browser.Initialization;

/// <summary>
/// The browser's assemblies are referenced by the program and loaded by the runtime with it, so
/// there is nothing left to load that could fail.
/// </summary>
internal sealed class CefLibraryLoader : ICefLibraryLoader, IContainerInstance
{
    public bool IsError => false;
}
