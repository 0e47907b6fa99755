/*
 * Opens the quick-translate popup for a contextual request. Each Show call builds a fresh display
 * through the injected factory and shows it. IsEnabled is fixed once, at construction, as the
 * negation of the injected experiment's flag.
 */
using DeepL.Utilities.DI;
using DeepL.ViewModels.ContextualPopup;
using DeepL.ViewModels.ContextualPopup.Display;
using DeepL.ViewModels.Experiments;
using DeepL.ViewModels.Experiments.Pt617;

namespace DeepL.Views.QuickTranslate;

internal class QuickTranslateContextualPopup(
    Func<ContextualPopupRequest, QuickTranslateDisplay> displayFactory,
    IStaticExperiment<IPt617> dnaMiniDeepL) : IContextualPopup, IContainerInstance
{
    private readonly Func<ContextualPopupRequest, QuickTranslateDisplay> displayFactory = displayFactory;

    public bool IsEnabled { get; } = !dnaMiniDeepL.Value.UseMiniDeepL;

    public void Show(ContextualPopupRequest quickTranslateRequest)
    {
        displayFactory.Invoke(quickTranslateRequest)
            .Show();
    }
}
