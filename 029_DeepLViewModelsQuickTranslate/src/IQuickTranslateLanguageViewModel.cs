/*
 * Describes one selectable target language for quick translate, exposing its culture, display text
 * and a change-notifying selection flag.
 */
using System.ComponentModel;
using CultureInfo = System.Globalization.CultureInfo;

namespace DeepL.ViewModels.QuickTranslate;

public interface IQuickTranslateLanguageViewModel : INotifyPropertyChanged
{
    string DisplayName { get; }
    bool IsSelected { get; set; }
    CultureInfo CultureInfo { get; }
    string Name { get; }
}
