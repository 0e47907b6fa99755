// Stand-in for CefSharp.Internals.CefTimeUtils of the CefSharp package (not served here): the converter
// CEF times (cookie expiry, …) go through.
namespace CefSharp.Internals;

public static class CefTimeUtils
{
    public static IBaseTimeConverter? BaseTimeConverter { get; private set; }

    public static void UseBaseTimeConveter(IBaseTimeConverter converter) => BaseTimeConverter = converter;
}
