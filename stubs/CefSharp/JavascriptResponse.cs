// Stand-in for CefSharp.JavascriptResponse of the CefSharp package (not served here): the outcome of a
// script run in the page.
namespace CefSharp;

public class JavascriptResponse
{
    public string Message { get; set; } = string.Empty;
    public bool Success { get; set; }
    public object? Result { get; set; }
}
