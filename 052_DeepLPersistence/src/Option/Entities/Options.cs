/*
 * Plain data class serialized as the single options entity. The handling classes read and write
 * its properties through a shared repository and save the whole object after each change. Property
 * initializers supply the defaults, so a fresh install, or a file that lacks a property, gets
 * these values rather than the type defaults.
 */
using DeepL.Models.DocumentTranslation;
using DeepL.Models.DocumentTranslation.Formality;
using DeepL.Models.DocumentTranslation.Pdf;
using DeepL.Models.ImageTranslation;
using DeepL.Models.OptionsHandling;
using DeepL.Persistence.Option.SunsetSavedTranslations;

namespace DeepL.Persistence.Option.Entities;

/// <summary>
/// Everything the program keeps between starts, stored as one file. Values missing from the file
/// keep the defaults given here.
/// </summary>
public sealed class Options
{
    /// <summary>
    /// Identifies this installation; empty until the first start has made one.
    /// </summary>
    public Guid InstanceId { get; set; }

    // Instance preferences
    public string DocTransLastSourceLanguage { get; set; } = string.Empty;
    public string DocTransLastTargetLanguage { get; set; } = string.Empty;
    /// <summary>
    /// Arrays start empty rather than null, so callers can enumerate them before anything has been
    /// stored.
    /// </summary>
    public string[] RecentlyUsedDocTransSourceLanguages { get; set; } = [];
    public string[] RecentlyUsedDocTransTargetLanguages { get; set; } = [];
    /// <summary>
    /// Enum properties without an initializer start at the enum's zero value.
    /// </summary>
    public DocTransFormality DocTransLastFormality { get; set; }
    public Guid? DocTransLastGlossary { get; set; }
    public DocTransSaveFolderStrategy DocTransSaveFolderStrategy { get; set; }
    public string DocTransLastSelectedFolder { get; set; } = string.Empty;
    public ImageTranslationFormality ImageTranslationLastFormality { get; set; }
    public Guid? ImageTranslationLastGlossary { get; set; }
    public string QuickTranslateLastTargetLanguage { get; set; } = string.Empty;
    public string[] RecentlyUsedQuickTranslateTargetLanguages { get; set; } = [];
    /// <summary>
    /// This flag defaults to true; the other flags in this class start false.
    /// </summary>
    public bool UseQuickTranslateOnShortcut { get; set; } = true;
    public bool ShouldIgnoreEmptyShortcut { get; set; }

    // User preferences
    public bool IsScreenCaptureEnabled { get; set; }
    /// <summary>
    /// Print Screen.
    /// </summary>
    public int ScreenCaptureKey { get; set; } = 0x2C;
    /// <summary>
    /// The user's UI language until other languages are chosen.
    /// </summary>
    public string[] ScreenCaptureLanguages { get; set; } = [System.Globalization.CultureInfo.CurrentUICulture.Name];
    public PdfTranslateStrategy PdfTranslateStrategy { get; set; }

    // Shortcut preferences
    public bool IsCustomTranslateTextKeyEnabled { get; set; }

    // Dialog configuration
    public bool HasWhatsNewBeenShown { get; set; }
    public bool HasSurveyBaloonBeenShown { get; set; }
    public bool HasQuickTranslateNudgeBeenShown { get; set; }
    public bool HasSavedTranslationsOnboardingBaloonBeenShown { get; set; }
    /// <summary>
    /// Starts at DateTimeOffset.MinValue until a close time has been stored.
    /// </summary>
    public DateTimeOffset DocumentTranslationTabPromotionBannerCloseTimestamp { get; set; } = DateTimeOffset.MinValue;

    // Window configuration
    public MainWindowState LastWindowState { get; set; } = MainWindowState.Normal;
    /// <summary>
    /// These stay null until a window position or size is stored, so callers can tell "never
    /// stored" apart from a stored zero.
    /// </summary>
    public double? WindowLeft { get; set; }
    public double? WindowTop { get; set; }
    public double? WindowWidth { get; set; }
    public double? WindowHeight { get; set; }

    // Proxy
    public bool UseProxy { get; set; }
    public ProxyProtocolScheme ProxyProtocolScheme { get; set; } = ProxyProtocolScheme.Http;
    public string ProxyHost { get; set; } = string.Empty;
    /// <summary>
    /// Zero until set; the proxy handling applies only ports from 1 to 65535, so an unset port
    /// keeps the proxy from being applied.
    /// </summary>
    public int ProxyPort { get; set; }

    // Developer options
    public TimeSpan AbExperimentsUpdateInterval { get; set; } = TimeSpan.FromMinutes(120);
    public bool GrpcDebugLogging { get; set; }
    public int QuickTranslateProMaxCharacterCount { get; set; }
    public string TestBrowserAuthentication { get; set; } = string.Empty;
    public bool SimulateCefError { get; set; }
    /// <summary>
    /// Kept as a mutable list for serialization; the developer options hand out an immutable copy.
    /// </summary>
    public List<Tuple<string, string>> TranslatorUrlQueryParameters { get; set; } = [];

    /// <summary>
    /// Initialized to a new instance, so the nested configuration is not null when a file omits it.
    /// </summary>
    public SunsetSavedTranslationConfiguration SunsetSavedTranslationConfiguration { get; set; } = new();

    // Embedded browser
    public string LastStartedCefVersion { get; set; } = string.Empty;
}
