/*
 * Represents one glossary in the picker: its title, termbase id, selection flag and the language
 * pairs built from its term dictionaries, with reverse pairs merged into one entry. Equality and
 * hash code use only TermbaseId, which the glossaries list relies on for selection and for
 * diffing.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using DeepL.Models.Glossary;
using DeepL.ViewModels.Helper;

namespace DeepL.ViewModels.ImageTranslation;
internal sealed class ImageTranslationGlossaryViewModel : ViewModelBase, IImageTranslationGlossaryViewModel
{
    public ImageTranslationGlossaryViewModel(Termbase termbase, Func<TermDictionaryInfo, IImageTranslationGlossaryLanguagePairViewModel> languagePairViewModelFactory)
    {
        this.Title = termbase.Name;
        this.TermbaseId = termbase.Id;

        // Example: dictionaries EN→DE, DE→EN and EN→FR give two pairs, EN→DE marked bidirectional
        // and EN→FR. The direction seen first is the one shown.
        foreach (var termDictionaryInfo in termbase.TermDictionaryInfos)
        {
            var inverse = this.FindInversePair(termDictionaryInfo);
            if (inverse is not null)
            {
                // Display bidirectional pairs only once
                inverse.IsBidirectional = true;
            }
            else
            {
                this.LanguagePairs.Add(languagePairViewModelFactory(termDictionaryInfo));
            }
        }
    }

    public string Title { get; }

    public Guid TermbaseId { get; }

    private bool isSelected;

    public bool IsSelected
    {
        get => this.isSelected;
        set => this.SetAndRaisePropertyChanged(ref this.isSelected, value);
    }

    /// <summary>
    /// Counts pairs after merging, so a glossary with only EN→DE and DE→EN has one pair.
    /// </summary>
    public bool HasMultipleLanguagePairs => this.LanguagePairs.Count > 1;

    public ObservableCollection<IImageTranslationGlossaryLanguagePairViewModel> LanguagePairs { get; } = new();

    private IImageTranslationGlossaryLanguagePairViewModel? FindInversePair(TermDictionaryInfo termDictionary)
        => this.LanguagePairs.FirstOrDefault(pair =>
            pair.TargetLanguage.Equals(termDictionary.SourceLanguage) &&
            pair.SourceLanguage.Equals(termDictionary.TargetLanguage));

    public override bool Equals(object? obj) => obj is IImageTranslationGlossaryViewModel viewModel && viewModel.TermbaseId.Equals(this.TermbaseId);

    public override int GetHashCode() => this.TermbaseId.GetHashCode();
}
