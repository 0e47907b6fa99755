using System.Threading.Tasks;

namespace DeepL.ViewModels.Browser;

/// <summary>
/// A web page of the app that is told when the user switches the main window's tab.
/// </summary>
public interface IAppBridge
{
    Task TabSwitchedAsync(TranslatorTabSwitchTab from, TranslatorTabSwitchTab to);
}
