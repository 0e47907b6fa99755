using System.Windows;
using DeepL.ViewModels.DocumentTranslation.Pdf;

namespace DeepL.Views.DocumentTranslation.Pdf;

/// <summary>
/// The choice of how a PDF is translated; each button's command sets the choice, its click closes the
/// dialog.
/// </summary>
public partial class PdfTranslateStrategyChoiceView : Window
{
    public PdfTranslateStrategyChoiceView(PdfTranslateStrategyChoiceViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
    }

    private void CloseWindow(object sender, RoutedEventArgs e) => Close();
}
