/*
 * Exposes an error flag that makes CefWrapper.Initialize return false immediately.
 */
namespace DeepL.Views.Browser.Initialization;

internal interface ICefLibraryLoader
{
	bool IsError { get; }
}
