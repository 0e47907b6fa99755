namespace DeepL.Models.OptionsHandling;

/// <summary>
/// Remembers which one-time dialogs, balloons and banners the user has already seen.
/// </summary>
public interface IDialogConfigurationHandling
{
    bool HasWhatsNewBeenShown { get; set; }

    bool HasSurveyBaloonBeenShown { get; set; }

    bool HasQuickTranslateNudgeBeenShown { get; set; }

    bool HasSavedTranslationsOnboardingBaloonBeenShown { get; set; }

    /// <summary>
    /// When the document translation promotion banner was last closed; never closed is MinValue.
    /// </summary>
    DateTimeOffset DocumentTranslationTabPromotionBannerCloseTimestamp { get; set; }
}
