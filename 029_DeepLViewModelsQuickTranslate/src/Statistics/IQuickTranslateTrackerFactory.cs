/*
 * Picks a statistics tracker for one contextual popup request.
 */
using DeepL.ViewModels.ContextualPopup.Display;

namespace DeepL.ViewModels.QuickTranslate.Statistics;

internal interface IQuickTranslateTrackerFactory
{
    IQuickTranslateTracker Create(ContextualPopupRequest request);
}
