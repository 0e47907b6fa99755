using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.Browser;

/// <summary>
/// View model of a page shown in an embedded browser.
/// </summary>
public interface IBrowserViewModel
{
    /// <summary>The address the browser loads.</summary>
    string Url { get; }

    ICurrentTextsViewModel CurrentTextsViewModel { get; }

    /// <summary>Set by the browser when the page could not be loaded.</summary>
    string LoadErrorMessage { get; set; }
}
