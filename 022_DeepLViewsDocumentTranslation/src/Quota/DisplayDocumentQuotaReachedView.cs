/*
 * Shows the quota-reached dialog. It builds a view model from the remaining translation count,
 * wraps it in a view, makes the current active window the owner and opens the dialog modally.
 */
using System;
using DeepL.ViewModels.DocumentTranslation.Display.Quota;
using DeepL.ViewModels.DocumentTranslation.Quota;
using DeepL.Views.Helper;
using JetBrains.Annotations;

namespace DeepL.Views.DocumentTranslation.Quota;

[UsedImplicitly]
public class DisplayDocumentQuotaReachedView(ICurrentActiveWindow currentActiveWindow,
                                             Func<long, DocumentQuotaReachedViewModel> viewModelFactory,
                                             Func<DocumentQuotaReachedViewModel, DocumentQuotaReachedView> viewFactory)
    : IDisplayDocumentQuotaReachedView
{
    /// <summary>
    /// ShowDialog blocks until the dialog closes, so Show returns only after the user dismisses it.
    /// </summary>
    public void Show(long remainingTranslations)
    {
        var viewModel = viewModelFactory(remainingTranslations);
        var view      = viewFactory(viewModel);
        view.Owner = currentActiveWindow.GetCurrentActiveWindow();
        view.ShowDialog();
    }
}
