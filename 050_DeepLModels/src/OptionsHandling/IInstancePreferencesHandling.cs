using DeepL.Models.DocumentTranslation;
using DeepL.Models.DocumentTranslation.Formality;
using DeepL.Models.ImageTranslation;

namespace DeepL.Models.OptionsHandling;

/// <summary>
/// The last choices made in this installation, restored on the next use. Languages are culture
/// names such as "de-DE".
/// </summary>
public interface IInstancePreferencesHandling
{
    string DocTransLastSourceLanguage { get; set; }

    string DocTransLastTargetLanguage { get; set; }

    string[] RecentlyUsedDocTransSourceLanguages { get; set; }

    string[] RecentlyUsedDocTransTargetLanguages { get; set; }

    DocTransFormality DocTransLastFormality { get; set; }

    Guid? DocTransLastGlossary { get; set; }

    DocTransSaveFolderStrategy DocTransSaveFolderStrategy { get; set; }

    string DocTransLastSelectedFolder { get; set; }

    /// <summary>
    /// The folder translated documents are saved in when the user chose to always use one: the
    /// last selected folder.
    /// </summary>
    string DocTransSaveFolder { get; }

    ImageTranslationFormality ImageTranslationLastFormality { get; set; }

    Guid? ImageTranslationLastGlossary { get; set; }

    string QuickTranslateLastTargetLanguage { get; set; }

    string[] RecentlyUsedQuickTranslateTargetLanguages { get; set; }

    /// <summary>
    /// True when the translate shortcut opens the quick translate popup rather than the main
    /// window.
    /// </summary>
    bool UseQuickTranslateOnShortcut { get; set; }

    /// <summary>
    /// The same preference as UseQuickTranslateOnShortcut, under the name the shortcut observer
    /// reads.
    /// </summary>
    bool UseMiniDeepLOnShortcut { get; }

    /// <summary>
    /// True when the shortcut with nothing selected does nothing instead of opening the main window.
    /// </summary>
    bool ShouldIgnoreEmptyShortcut { get; }
}
