/*
 * Modal window for the PDF free-plan case; its owner is the active window and its data context is
 * the given view model.
 */
namespace DeepL.Views.DocumentTranslation.FileSize;

using System.Windows;
using ViewModels.DocumentTranslation.FileSize;
using Helper;

public partial class FileTooLargePdfFreeView
{
    public FileTooLargePdfFreeView(IFileTooLargePdfFreeViewModel viewModel,
        ICurrentActiveWindow currentActiveWindow)
    {
        Owner = currentActiveWindow.GetCurrentActiveWindow();
        InitializeComponent();
        DataContext = viewModel;
    }

    /// <summary>
    /// Closing here ends the ShowDialog call the caller is waiting on.
    /// </summary>
    private void CloseWindow(object sender, RoutedEventArgs e)
    {
        Close();
    }
}
