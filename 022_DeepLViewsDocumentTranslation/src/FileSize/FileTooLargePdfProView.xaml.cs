/*
 * Modal window for the PDF pro-plan case, parented to the active window and bound to the injected
 * view model.
 */
namespace DeepL.Views.DocumentTranslation.FileSize;

using System.Windows;
using ViewModels.DocumentTranslation.FileSize;
using Helper;

public partial class FileTooLargePdfProView
{
    public FileTooLargePdfProView(IFileTooLargePdfProViewModel viewModel,
        ICurrentActiveWindow currentActiveWindow)
    {
        Owner = currentActiveWindow.GetCurrentActiveWindow();
        InitializeComponent();
        DataContext = viewModel;
    }

    /// <summary>
    /// Closing the window returns control to the code that opened it with ShowDialog.
    /// </summary>
    private void CloseWindow(object sender, RoutedEventArgs e)
    {
        Close();
    }
}
