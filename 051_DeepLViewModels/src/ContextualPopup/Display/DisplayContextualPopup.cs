using System.Collections.Generic;
using System.Linq;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;

namespace DeepL.ViewModels.ContextualPopup.Display;

/// <summary>
/// Shows the request in the first enabled popup; with none enabled it is only logged.
/// </summary>
internal sealed class DisplayContextualPopup(IEnumerable<IContextualPopup> contextualPopups, ILogger logger) : IDisplayContextualPopup, IContainerInstance
{
    public void Show(ContextualPopupRequest request)
    {
        var popup = contextualPopups.FirstOrDefault(contextualPopup => contextualPopup.IsEnabled);
        if (popup is null)
        {
            logger.Warning("No contextual popup is enabled for page {Page}", request.Page);
            return;
        }

        popup.Show(request);
    }
}
