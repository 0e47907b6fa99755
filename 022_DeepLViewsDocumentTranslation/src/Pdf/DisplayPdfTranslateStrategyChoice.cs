using DeepL.ViewModels.DocumentTranslation.Pdf;
using DeepL.Views.Helper;

namespace DeepL.Views.DocumentTranslation.Pdf;

/// <summary>
/// Asks modally how a PDF is translated; closing the dialog without a choice answers Cancel.
/// </summary>
internal class DisplayPdfTranslateStrategyChoice(
    ICurrentActiveWindow currentActiveWindow,
    Func<PdfTranslateStrategyChoiceViewModel> viewModelFactory,
    Func<PdfTranslateStrategyChoiceViewModel, PdfTranslateStrategyChoiceView> viewFactory) : IDisplayPdfTranslateStrategyChoice
{
    public PdfTranslateStrategyChoiceResponse Show()
    {
        var viewModel = viewModelFactory();
        var view = viewFactory(viewModel);
        view.Owner = currentActiveWindow.GetCurrentActiveWindow();
        view.ShowDialog();
        return viewModel.ChoiceResponse;
    }
}
