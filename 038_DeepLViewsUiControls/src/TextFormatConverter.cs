using System.Globalization;
using System.Windows.Data;

namespace DeepL.Views.Ui.Controls;

/// <summary>
/// Fills a text's placeholders: the first value is the text, the others go into its {0}, {1}, … in order.
/// </summary>
public sealed class TextFormatConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) =>
        values[0] is string text ? string.Format(culture, text, values[1..]) : string.Empty;

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => throw new NotSupportedException();
}
