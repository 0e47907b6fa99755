using System;
using DeepL.ViewModels.Translator;

namespace DeepL.Views.Browser;

/// <summary>
/// A browser control of the app: it hosts a page, runs its scripts and hands keys the page does not
/// use on to the window.
/// </summary>
public interface IDeepLBrowser : IBrowserOwner, IKeyEventRaiser, IDisposable
{
}
