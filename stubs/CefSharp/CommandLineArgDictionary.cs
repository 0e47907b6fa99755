// Stand-in for CefSharp.Internals.CommandLineArgDictionary of the CefSharp package (not served here): the
// Chromium command-line switches, a switch without a value kept with "1".
namespace CefSharp;

public sealed class CommandLineArgDictionary : Dictionary<string, string>
{
    public void Add(string arg) => Add(arg, "1");
}
