/*
 * Persists per-installation choices for document, image and quick translation on the shared
 * options entity. Scalar setters compare with the stored value and save the whole entity only when
 * it changes. The recently used language arrays are assigned without any comparison and saved on
 * every assignment. Two read-only aliases expose stored values under other names.
 */
using DeepL.Models.DocumentTranslation;
using DeepL.Models.DocumentTranslation.Formality;
using DeepL.Models.ImageTranslation;
using DeepL.Models.OptionsHandling;
using DeepL.Persistence.Option.Entities;
using DeepL.Utilities.DI;

namespace DeepL.Persistence.Option.Handling;

/// <summary>
/// Each change is saved at once. Lists are saved on every assignment.
/// </summary>
internal sealed class InstancePreferencesHandling : IInstancePreferencesHandling, IContainerInstance
{
    private readonly IRepository<Options> repository;

    /// <summary>
    /// Resolved on each access, so an entity replaced through the repository is used.
    /// </summary>
    private Options Options => repository.Entity;

    public InstancePreferencesHandling(IRepository<Options> repository) => this.repository = repository;

    public string DocTransLastSourceLanguage
    {
        get => Options.DocTransLastSourceLanguage;
        set
        {
            // Strings compare ordinally here, so "EN" and "en" count as different and trigger a
            // save.
            if (Options.DocTransLastSourceLanguage != value)
            {
                Options.DocTransLastSourceLanguage = value;
                repository.Save();
            }
        }
    }

    public string DocTransLastTargetLanguage
    {
        get => Options.DocTransLastTargetLanguage;
        set
        {
            if (Options.DocTransLastTargetLanguage != value)
            {
                Options.DocTransLastTargetLanguage = value;
                repository.Save();
            }
        }
    }

    public string[] RecentlyUsedDocTransSourceLanguages
    {
        get => Options.RecentlyUsedDocTransSourceLanguages;
        set
        {
            // The caller's array is stored by reference; changing its elements later alters the
            // in-memory entity without saving, so assign a new array to persist a change.
            Options.RecentlyUsedDocTransSourceLanguages = value;
            repository.Save();
        }
    }

    public string[] RecentlyUsedDocTransTargetLanguages
    {
        get => Options.RecentlyUsedDocTransTargetLanguages;
        set
        {
            Options.RecentlyUsedDocTransTargetLanguages = value;
            repository.Save();
        }
    }

    public DocTransFormality DocTransLastFormality
    {
        get => Options.DocTransLastFormality;
        set
        {
            if (Options.DocTransLastFormality != value)
            {
                Options.DocTransLastFormality = value;
                repository.Save();
            }
        }
    }

    public Guid? DocTransLastGlossary
    {
        get => Options.DocTransLastGlossary;
        set
        {
            // For nullable values, going from null to a Guid or back counts as a change; two nulls
            // do not.
            if (Options.DocTransLastGlossary != value)
            {
                Options.DocTransLastGlossary = value;
                repository.Save();
            }
        }
    }

    /// <summary>
    /// Saved only on change; DocTransSaveFolder below does not consult this strategy.
    /// </summary>
    public DocTransSaveFolderStrategy DocTransSaveFolderStrategy
    {
        get => Options.DocTransSaveFolderStrategy;
        set
        {
            if (Options.DocTransSaveFolderStrategy != value)
            {
                Options.DocTransSaveFolderStrategy = value;
                repository.Save();
            }
        }
    }

    public string DocTransLastSelectedFolder
    {
        get => Options.DocTransLastSelectedFolder;
        set
        {
            if (Options.DocTransLastSelectedFolder != value)
            {
                Options.DocTransLastSelectedFolder = value;
                repository.Save();
            }
        }
    }

    /// <summary>
    /// Read-only alias of DocTransLastSelectedFolder: it returns the stored folder whatever
    /// DocTransSaveFolderStrategy is.
    /// </summary>
    public string DocTransSaveFolder => Options.DocTransLastSelectedFolder;

    public ImageTranslationFormality ImageTranslationLastFormality
    {
        get => Options.ImageTranslationLastFormality;
        set
        {
            if (Options.ImageTranslationLastFormality != value)
            {
                Options.ImageTranslationLastFormality = value;
                repository.Save();
            }
        }
    }

    public Guid? ImageTranslationLastGlossary
    {
        get => Options.ImageTranslationLastGlossary;
        set
        {
            if (Options.ImageTranslationLastGlossary != value)
            {
                Options.ImageTranslationLastGlossary = value;
                repository.Save();
            }
        }
    }

    public string QuickTranslateLastTargetLanguage
    {
        get => Options.QuickTranslateLastTargetLanguage;
        set
        {
            if (Options.QuickTranslateLastTargetLanguage != value)
            {
                Options.QuickTranslateLastTargetLanguage = value;
                repository.Save();
            }
        }
    }

    /// <summary>
    /// Like the document language arrays, this is saved on each assignment, even when the same
    /// array is passed again.
    /// </summary>
    public string[] RecentlyUsedQuickTranslateTargetLanguages
    {
        get => Options.RecentlyUsedQuickTranslateTargetLanguages;
        set
        {
            Options.RecentlyUsedQuickTranslateTargetLanguages = value;
            repository.Save();
        }
    }

    public bool UseQuickTranslateOnShortcut
    {
        get => Options.UseQuickTranslateOnShortcut;
        set
        {
            if (Options.UseQuickTranslateOnShortcut != value)
            {
                Options.UseQuickTranslateOnShortcut = value;
                repository.Save();
            }
        }
    }

    /// <summary>
    /// Alias of UseQuickTranslateOnShortcut: both names read the same stored flag, and that setter
    /// changes it.
    /// </summary>
    public bool UseMiniDeepLOnShortcut => Options.UseQuickTranslateOnShortcut;

    /// <summary>
    /// There is no setter here, so this class only reads the stored value, which defaults to false.
    /// </summary>
    public bool ShouldIgnoreEmptyShortcut => Options.ShouldIgnoreEmptyShortcut;
}
