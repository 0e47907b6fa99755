/*
 * Builds the replace view model for one popup request, bound to its quick translate view model and
 * tracker.
 */
using DeepL.ViewModels.ContextualPopup.Display;
using DeepL.ViewModels.QuickTranslate.Statistics;

namespace DeepL.ViewModels.QuickTranslate.Replace;

public interface IQuickTranslateReplaceViewModelFactory
{
    IQuickTranslateReplaceViewModel Create(
        ContextualPopupRequest request,
        IQuickTranslateViewModel quickTranslateViewModel,
        IQuickTranslateTracker tracker);
}
