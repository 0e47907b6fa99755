/*
 * Presents one culture as a selectable quick translate language, passing display name and culture
 * through from the wrapped view model and routing changes of the selection flag through
 * SetAndRaisePropertyChanged.
 */
using System.ComponentModel;
using System.Globalization;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.Localization;

namespace DeepL.ViewModels.QuickTranslate
{
    internal class QuickTranslateLanguageViewModel(
        CultureViewModel cultureViewModel)
        : ViewModelBase, IQuickTranslateLanguageViewModel
    {
        public string DisplayName => cultureViewModel.DisplayName;

        private bool isSelected;
        public bool IsSelected { get => isSelected; set => SetAndRaisePropertyChanged(ref isSelected, value); }

        public CultureInfo CultureInfo => cultureViewModel.CultureInfo;
        /// <summary>
        /// Name is the culture's name string, for example "de-DE" for German (Germany).
        /// </summary>
        public string Name => CultureInfo.Name;
    }
}
