using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.WhatsNew.Display;

namespace DeepL.Views.MainWindow;

/// <summary>
/// Opens the release notes, a page of the support site, in the browser.
/// </summary>
internal class DisplayWhatsNewView(IDisplayExternalSites displayExternalSites) : IDisplayWhatsNewView
{
    private const string releaseNotesPath = "release-notes";

    public void Show() => displayExternalSites.ShowSupportSite(releaseNotesPath);
}
