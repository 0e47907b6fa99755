/*
 * Common base of the view models behind embedded browser pages: each derived type supplies the
 * page's Url, and LoadErrorMessage holds the last load error text, which is set through the base's
 * property change helper.
 */
using DeepL.Models.Oidc.Api;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Installer;
using DeepL.ViewModels.Helper;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.Browser;

/// <summary>
/// Base of the view models of pages shown in an embedded browser.
/// </summary>
public abstract class AbstractBrowserViewModel : ViewModelBase, IBrowserViewModel
{
    /// <summary>
    /// Starts empty rather than null, so a binding shows no error before any load has run.
    /// </summary>
    private string loadErrorMessage = string.Empty;

    protected AbstractBrowserViewModel(
        ICurrentUser currentUser,
        IHaveMainScheduler haveMainScheduler,
        ICurrentTextsViewModel currentTextsViewModel,
        IRestart restart)
    {
        CurrentTextsViewModel = currentTextsViewModel;
    }

    public abstract string Url { get; }

    public ICurrentTextsViewModel CurrentTextsViewModel { get; }

    public string LoadErrorMessage
    {
        get => loadErrorMessage;
        set => SetAndRaisePropertyChanged(ref loadErrorMessage, value);
    }
}
