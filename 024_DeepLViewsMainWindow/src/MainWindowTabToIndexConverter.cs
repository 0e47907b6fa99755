using System.Globalization;
using System.Windows.Data;
using DeepL.ViewModels.MainWindow;

namespace DeepL.Views.MainWindow;

/// <summary>
/// The selected tab as the index of its page in the main window's tab control, whose pages stand in
/// the order of MainWindowTab (translator, write, images, documents, history, voice); other tabs keep
/// the page shown.
/// </summary>
public sealed class MainWindowTabToIndexConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
        value is MainWindowTab tab && tab >= MainWindowTab.Translator && tab <= MainWindowTab.Voice
            ? (int)tab - (int)MainWindowTab.Translator
            : Binding.DoNothing;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
}
