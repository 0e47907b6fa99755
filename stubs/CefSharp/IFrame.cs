// Stand-in for CefSharp.IFrame of the CefSharp package (not served here): a frame of a loaded page.
// The stand-in never loads a page, so no frame exists.
namespace CefSharp;

public interface IFrame
{
    bool IsValid { get; }
    bool IsMain { get; }
    string Url { get; }

    void ExecuteJavaScriptAsync(string code, string scriptUrl = "about:blank", int startLine = 1);
}
