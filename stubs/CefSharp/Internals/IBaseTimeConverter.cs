// Stand-in for CefSharp.Internals.IBaseTimeConverter of the CefSharp package (not served here): converts
// CEF base time (microseconds since the Windows epoch) to and from DateTime.
namespace CefSharp.Internals;

public interface IBaseTimeConverter
{
    DateTime FromBaseTimeToDateTime(long val);

    long FromDateTimeToBaseTime(DateTime dateTime);
}
