/*
 * Exposes the embedded browser's version as text; CefVersionProvider implements it.
 */
namespace DeepL.Views.Browser.Initialization;

internal interface ICefVersionProvider
{
    string CefVersion { get; }
}
