/*
 * The app's type for CefSharp permission handlers; it adds no members.
 */
using CefSharp;

namespace DeepL.Views.Browser;

public interface IDeepLPermissionHandler : IPermissionHandler
{
}
