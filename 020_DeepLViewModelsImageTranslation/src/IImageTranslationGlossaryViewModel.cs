/*
 * Describes one glossary: its title, its termbase id, a settable selection flag and a changeable
 * collection of its language pairs.
 */
using System;
using System.Collections.ObjectModel;

namespace DeepL.ViewModels.ImageTranslation;

public interface IImageTranslationGlossaryViewModel
{
    string Title { get; }

    Guid TermbaseId { get; }

    bool IsSelected { get; set; }

    bool HasMultipleLanguagePairs { get; }

    ObservableCollection<IImageTranslationGlossaryLanguagePairViewModel> LanguagePairs { get; }
}
