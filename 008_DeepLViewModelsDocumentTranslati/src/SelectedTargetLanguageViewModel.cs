/*
 * Tracks and persists the target language for document translation. The starting choice is the
 * saved last target language. It falls back to the UI culture, then its parent, then English (GB),
 * then the default. PossibleLanguages is the supported list sorted by display name. Choosing
 * through SelectLanguageCommand stores the selection, closes the popup and moves the language to
 * the front of a recent list of at most three entries, which is saved as culture names. The popup
 * ignores open requests that come shortly after a close.
 */
using DeepL.Models.Localization;
using DeepL.Models.OptionsHandling;
using DeepL.Utilities.Culture;
using DeepL.Utilities.Extensions;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.Localization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;

namespace DeepL.ViewModels.DocumentTranslation
{
    internal class SelectedTargetLanguageViewModel : ViewModelBase, ISelectedTargetLanguageViewModel
    {
        private const int maxRecentlyUsedLanguages = 3;

        private readonly IUserPreferencesHandling userPreferencesHandling;
        private readonly ICulturesViewModel culturesViewModel;
        private readonly ICultures cultures;

        private CultureViewModel selectedLanguage;
        private bool isDocumentTargetLanguagePopupOpen;
        /// <summary>
        /// Null until the popup first closes. An open request is compared against it and
        /// PopupCloseGraceTime.
        /// </summary>
        private DateTimeOffset? lastPopupCloseTimestamp;

        public CultureViewModel[] PossibleLanguages { get; }
        public ObservableCollection<CultureViewModel> RecentlyUsedLanguages { get; } = new ObservableCollection<CultureViewModel>();
        public bool HasRecentlyUsedLanguages => RecentlyUsedLanguages.Any();

        public CultureViewModel SelectedLanguage
        {
            get => selectedLanguage;
            set
            {
                // Only a changed value is persisted, and the value's Name is read, so it must not
                // be null.
                if (SetAndRaisePropertyChanged(ref selectedLanguage, value))
                {
                    userPreferencesHandling.DocTransLastTargetLanguage = value.Name;
                }
            }
        }

        public bool IsDocumentTargetLanguagePopupOpen
        {
            get => isDocumentTargetLanguagePopupOpen;
            set
            {
                if (!value)
                {
                    // Every close request stamps the time, even when the popup is already closed.
                    // Example: with a 150 ms grace, a close at t followed by an open at t+100 ms
                    // is dropped, but an open at t+200 ms goes through.
                    lastPopupCloseTimestamp = DateTimeOffset.Now;
                }

                // An open request within the grace time after the last close is dropped and the
                // popup stays closed; after the grace time it is honoured. Before any close the timestamp
                // is null, so opening always goes through.
                if (value && lastPopupCloseTimestamp != null && DateTimeOffset.Now - lastPopupCloseTimestamp < Constants.PopupCloseGraceTime)
                {
                    return;
                }

                SetAndRaisePropertyChanged(ref isDocumentTargetLanguagePopupOpen, value);
            }
        }

        public ICommand OpenDocumentTargetLanguagePopupCommand { get; }
        public ICommand SelectLanguageCommand { get; }

        public SelectedTargetLanguageViewModel(IUserPreferencesHandling userPreferencesHandling, ICulturesViewModel culturesViewModel, ICurrentCultureInfo currentCultureInfo, ICultures cultures, CompositeDisposable compositeDisposable)
        {
            this.userPreferencesHandling = userPreferencesHandling;
            this.cultures = cultures;

            this.culturesViewModel = culturesViewModel;
            // A sorted snapshot taken once at construction.
            PossibleLanguages = culturesViewModel.SupportedLanguages
                .OrderBy(vm => vm.DisplayName).ToArray();
            // Assigned to the field so that loading neither writes the preference back nor raises
            // a change.
            selectedLanguage = LoadSavedLastTargetLanguage(currentCultureInfo.CurrentCulture);

            OpenDocumentTargetLanguagePopupCommand = new SimpleCommand(() => IsDocumentTargetLanguagePopupOpen = true);
            SelectLanguageCommand = new SimpleCommand<CultureViewModel>(selectedCultureViewModel =>
            {
                SelectedLanguage = selectedCultureViewModel;
                // Closing here stamps the close time, so a click that would reopen the popup
                // within the grace time is ignored.
                IsDocumentTargetLanguagePopupOpen = false;
                AddRecentlyUsedTargetLanguage(selectedCultureViewModel);
            });

            // Raises HasRecentlyUsedLanguages on every collection change, because it is computed.
            // The subscription is disposed with compositeDisposable.
            RecentlyUsedLanguages
                .ObserveCollectionChanges()
                .Subscribe(_ => RaisePropertyChanged(nameof(HasRecentlyUsedLanguages)))
                .DisposeLaterBy(compositeDisposable);

            // Runs after the subscription, so adding the saved entries also raises
            // HasRecentlyUsedLanguages.
            LoadRecentlyUsedTargetLanguages();
        }

        /// <summary>
        /// Saved codes that do not resolve, or that have no view model, are skipped. The loaded
        /// list is not cut to the maximum here.
        /// </summary>
        private void LoadRecentlyUsedTargetLanguages()
        {
            foreach (var language in userPreferencesHandling.RecentlyUsedDocTransTargetLanguages)
            {
                if (cultures.TryResolveLanguageCode(language, out var culture))
                {
                    var cultureViewModel = culturesViewModel.Find(culture);
                    if (cultureViewModel is not null)
                    {
                        RecentlyUsedLanguages.Add(cultureViewModel);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the selection to the front and drops the last entry when over the cap. Example:
        /// from [de, fr, es], selecting fr gives [fr, de, es], and selecting it gives [it, de, fr].
        /// The whole list then replaces the saved preference.
        /// </summary>
        private void AddRecentlyUsedTargetLanguage(CultureViewModel selectedCultureViewModel)
        {
            if (RecentlyUsedLanguages.Contains(selectedCultureViewModel))
            {
                RecentlyUsedLanguages.Remove(selectedCultureViewModel);
            }

            RecentlyUsedLanguages.Insert(0, selectedCultureViewModel);
            if (RecentlyUsedLanguages.Count > maxRecentlyUsedLanguages)
            {
                RecentlyUsedLanguages.RemoveAt(RecentlyUsedLanguages.Count - 1);
            }

            // Saved as CultureInfo names, most recent first.
            userPreferencesHandling.RecentlyUsedDocTransTargetLanguages =
                RecentlyUsedLanguages.Select(language => language.CultureInfo.Name).ToArray();
        }

        /// <summary>
        /// Example: with no usable saved language and the UI culture de-CH, it tries de-CH, then
        /// de, then English (GB), then the default.
        /// </summary>
        private CultureViewModel LoadSavedLastTargetLanguage(CultureInfo currentUiCulture)
        {
            if (cultures.TryResolveLanguageCode(userPreferencesHandling.DocTransLastTargetLanguage, out var culture))
            {
                // plain Portuguese is mapped to the Portuguese Pt language
                if (Equals(culture, CultureInfos.Portuguese))
                {
                    culture = CultureInfos.PortuguesePt;
                }

                // unsupported cultures in culturesViewModel.SupportedLanguages return null for Find, and we use the default below
                var found = culturesViewModel.Find(culture);
                if (found != null)
                {
                    return found;
                }
            }

            // A null UI culture skips the culture lookups and goes straight to English (GB) or the
            // default.
            if (currentUiCulture != null)
            {
                return culturesViewModel.Find(currentUiCulture)
                       ?? culturesViewModel.Find(currentUiCulture.Parent)
                       ?? culturesViewModel.Find(CultureInfos.EnglishGb)
                       ?? culturesViewModel.Default;
            }

            return culturesViewModel.Find(CultureInfos.EnglishGb) ?? culturesViewModel.Default;
        }
    }
}
