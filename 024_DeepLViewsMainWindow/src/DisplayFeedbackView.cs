using DeepL.Models.Routing;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.Feedback.Display;

namespace DeepL.Views.MainWindow;

/// <summary>
/// Opens the feedback page (the settings' feedback route) in the browser.
/// </summary>
internal class DisplayFeedbackView(IDisplayExternalSites displayExternalSites, IRoutesConfig routesConfig) : IDisplayFeedbackView
{
    // The route is the program's own setting, so the host check for pages named by others is not asked.
    public void Show() => displayExternalSites.ShowExternalSite(routesConfig.NativeFeedback, false, null, ignoreWhitelist: true);
}
