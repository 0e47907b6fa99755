using System.Collections.Generic;

namespace DeepL.Models.SavedTranslations
{
    public interface ISavedTranslationsHandling
    {
        /// <summary>
        /// The saved translations, newest last.
        /// </summary>
        IReadOnlyList<SavedTranslation> SavedTranslations { get; }

        /// <summary>
        /// Returns false when the translation could not be stored.
        /// </summary>
        bool Save(SavedTranslation savedTranslation);
    }
}
