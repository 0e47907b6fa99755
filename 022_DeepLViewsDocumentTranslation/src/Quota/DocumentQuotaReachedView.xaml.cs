/*
 * Quota-reached window bound to its view model. CloseWindow closes it from a routed event.
 */
using System.Windows;
using DeepL.ViewModels.DocumentTranslation.Quota;

namespace DeepL.Views.DocumentTranslation.Quota;

public partial class DocumentQuotaReachedView
{
    public DocumentQuotaReachedView(DocumentQuotaReachedViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
    }

    /// <summary>
    /// Has the routed event handler signature, so XAML can attach it.
    /// </summary>
    private void CloseWindow(object sender, RoutedEventArgs e)
    {
        Close();
    }
}
