/*
 * The app's type for CefSharp page-dialog handlers; it adds no members.
 */
using CefSharp;

namespace DeepL.Views.Browser;

public interface IDeepLDialogHandler : IJsDialogHandler
{
}
