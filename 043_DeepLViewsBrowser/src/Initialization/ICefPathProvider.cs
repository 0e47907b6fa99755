/*
 * Supplies the folder searched for the browser subprocess; an empty path keeps CefSharp's default.
 */
namespace DeepL.Views.Browser.Initialization;

internal interface ICefPathProvider
{
	string CefBasePath { get; }
}
