/*
 * Keeps the document-translation source and target languages from being the same language by
 * watching both selections and, on a clash, changing the other side. Each handler compares the new
 * value against the last value it saw for the other side; the source handler also keeps the
 * previous source, so a clash can swap the two languages. When the source leaves auto-detection
 * straight into the target's language, there is no previous source to swap in, so a default target
 * is picked. Both subscriptions live in one composite disposable that Dispose releases.
 */
using System;
using System.Globalization;
using System.Reactive.Disposables;
using DeepL.Models.Localization;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;
using DeepL.ViewModels.Localization;

namespace DeepL.ViewModels.DocumentTranslation.LanguageSelection;

/// <summary>
/// Checks if the source and target language are the same and changes the other language to avoid this.
/// </summary>
[Instance]
internal sealed class SelectedLanguagesDistinguisher : IContainerInstance, IDisposable
{
    /// <summary>
    /// Holds the two property subscriptions so that Dispose ends both of them together.
    /// </summary>
    private readonly CompositeDisposable compositeDisposable = new();

    public SelectedLanguagesDistinguisher(
        ICulturesViewModel culturesViewModel,
        ISelectedSourceLanguageViewModel selectedSourceLanguageViewModel,
        ISelectedTargetLanguageViewModel selectedTargetLanguageViewModel)
    {
        // Seed the "previous" values from the current selections so the first change already has
        // something to compare with and swap back to.
        CultureViewModel? lastSelectedSourceLanguage = selectedSourceLanguageViewModel.SelectedLanguage;
        CultureViewModel? lastSelectedTargetLanguage = selectedTargetLanguageViewModel.SelectedLanguage;

        _ = selectedSourceLanguageViewModel.ObserveProperty(nameof(selectedSourceLanguageViewModel.SelectedLanguage))
            .Subscribe(
                _ =>
                {
                    CultureViewModel? newSelectedSourceLanguage = selectedSourceLanguageViewModel.SelectedLanguage;
                    if (newSelectedSourceLanguage is not null)
                    {
                        // Example: source en-US and target de; the user picks source de, which
                        // clashes, so the target becomes the previous source en-US.
                        if (AreSourceAndTargetLanguageSame(newSelectedSourceLanguage, lastSelectedTargetLanguage))
                        {
                            // A null previous source means auto-detection was selected, which
                            // leaves no language to swap into the target.
                            if (lastSelectedSourceLanguage is not null)
                            {
                                selectedTargetLanguageViewModel.SelectedLanguage = lastSelectedSourceLanguage;
                            }
                            else // On Swap this should never happen, but to avoid a regression.
                            {
                                var newSelectedSourceCulture = newSelectedSourceLanguage.CultureInfo;
                                // Any English source gets German as its target and every other
                                // source gets English (US); if that culture is not in the list,
                                // the first supported target is used.
                                var newTargetLanguageCodeToUse = newSelectedSourceCulture.Equals(CultureInfos.English) || newSelectedSourceCulture.Equals(CultureInfos.EnglishGb) || newSelectedSourceCulture.Equals(CultureInfos.EnglishUs)
                                    ? CultureInfos.German
                                    : CultureInfos.EnglishUs;
                                selectedTargetLanguageViewModel.SelectedLanguage = culturesViewModel.Find(newTargetLanguageCodeToUse) ?? culturesViewModel.SupportedDocumentTranslationTargetLanguages[0];
                            }
                            // Record the target just assigned so later comparisons in either
                            // handler see it rather than the old target.
                            lastSelectedTargetLanguage = selectedTargetLanguageViewModel.SelectedLanguage;
                        }
                    }
                    // Updated only after the clash check, because the swap above needs the source
                    // as it was before this change.
                    lastSelectedSourceLanguage = selectedSourceLanguageViewModel.SelectedLanguage;
                }).DisposeLaterBy(compositeDisposable);

        _ = selectedTargetLanguageViewModel.ObserveProperty(nameof(selectedTargetLanguageViewModel.SelectedLanguage))
            .Subscribe(
                _ =>
                {
                    // A null last source (auto-detection) never clashes, so any target is allowed
                    // then.
                    if (lastSelectedSourceLanguage is not null && AreSourceAndTargetLanguageSame(lastSelectedSourceLanguage, selectedTargetLanguageViewModel.SelectedLanguage))
                    {
                        // Swap: the source takes the target's previous value, and the last source
                        // is refreshed from what was actually stored.
                        selectedSourceLanguageViewModel.SelectedLanguage = lastSelectedTargetLanguage;
                        lastSelectedSourceLanguage = selectedSourceLanguageViewModel.SelectedLanguage;
                    }
                    lastSelectedTargetLanguage = selectedTargetLanguageViewModel.SelectedLanguage;
                }).DisposeLaterBy(compositeDisposable);
    }

    /// <summary>
    /// Counts two cultures as the same language when they are equal or share a two-letter ISO code,
    /// so en-GB and en-US clash because both are "en".
    /// </summary>
    private static bool AreSourceAndTargetLanguageSame(CultureViewModel sourceViewModel, CultureViewModel targetViewModel)
    {
        return sourceViewModel is not null &&
               (sourceViewModel.CultureInfo.Equals(targetViewModel.CultureInfo) ||
                sourceViewModel.CultureInfo.TwoLetterISOLanguageName.Equals(targetViewModel.CultureInfo.TwoLetterISOLanguageName));
    }

    public void Dispose() => compositeDisposable.Dispose();
}
