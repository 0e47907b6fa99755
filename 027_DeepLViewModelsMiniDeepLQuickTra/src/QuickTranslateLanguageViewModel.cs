/*
 * Adapts a CultureViewModel into a selectable target-language entry, holding only the selection
 * flag itself.
 */
using System.Globalization;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.Localization;

namespace DeepL.ViewModels.MiniDeepL.QuickTranslate.TargetLanguage;

internal class QuickTranslateLanguageViewModel(CultureViewModel cultureViewModel) : ViewModelBase, IQuickTranslateLanguageViewModel
{
    /// <summary>
    /// Forwarded on each read; this class raises no change notification for it, unlike IsSelected.
    /// </summary>
    public string DisplayName { get => cultureViewModel.DisplayName; }

    private bool isSelected = false;
    public bool IsSelected { get => isSelected; set => SetAndRaisePropertyChanged(ref isSelected, value); }

    public CultureInfo CultureInfo { get => cultureViewModel.CultureInfo; }
}
