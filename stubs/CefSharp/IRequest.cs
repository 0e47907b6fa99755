// Stand-in for CefSharp.IRequest of the CefSharp package (not served here): a request the page makes.
namespace CefSharp;

public interface IRequest
{
    string Url { get; }
}
