/*
 * Describes one target-language choice: read-only name and culture, plus a settable selection
 * flag, with change notification.
 */
using System.ComponentModel;
using System.Globalization;

namespace DeepL.ViewModels.MiniDeepL.QuickTranslate.TargetLanguage;

public interface IQuickTranslateLanguageViewModel : INotifyPropertyChanged
{
    public string DisplayName { get; }
    public bool IsSelected { get; set; }
    public CultureInfo CultureInfo { get; }
}
