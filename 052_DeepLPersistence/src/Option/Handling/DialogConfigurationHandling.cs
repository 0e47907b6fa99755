/*
 * Records which one-time dialogs, balloons and banners have been shown, as values on the shared
 * options entity. Each setter follows the same pattern: compare with the stored value, assign,
 * then save the whole entity. A redundant write therefore does no disk access.
 */
using DeepL.Models.OptionsHandling;
using DeepL.Persistence.Option.Entities;
using DeepL.Utilities.DI;

namespace DeepL.Persistence.Option.Handling;

/// <summary>
/// Each change is saved at once; setting the stored value again saves nothing.
/// </summary>
internal sealed class DialogConfigurationHandling : IDialogConfigurationHandling, IContainerInstance
{
    private readonly IRepository<Options> repository;

    /// <summary>
    /// Resolved on each access rather than cached, so an entity replaced through the repository is
    /// picked up.
    /// </summary>
    private Options Options => repository.Entity;

    public DialogConfigurationHandling(IRepository<Options> repository) => this.repository = repository;

    public bool HasWhatsNewBeenShown
    {
        get => Options.HasWhatsNewBeenShown;
        set
        {
            // Setting a flag back to false also saves, so a dialog can be marked as not shown
            // again.
            if (Options.HasWhatsNewBeenShown != value)
            {
                Options.HasWhatsNewBeenShown = value;
                repository.Save();
            }
        }
    }

    public bool HasSurveyBaloonBeenShown
    {
        get => Options.HasSurveyBaloonBeenShown;
        set
        {
            if (Options.HasSurveyBaloonBeenShown != value)
            {
                Options.HasSurveyBaloonBeenShown = value;
                repository.Save();
            }
        }
    }

    public bool HasQuickTranslateNudgeBeenShown
    {
        get => Options.HasQuickTranslateNudgeBeenShown;
        set
        {
            if (Options.HasQuickTranslateNudgeBeenShown != value)
            {
                Options.HasQuickTranslateNudgeBeenShown = value;
                repository.Save();
            }
        }
    }

    public bool HasSavedTranslationsOnboardingBaloonBeenShown
    {
        get => Options.HasSavedTranslationsOnboardingBaloonBeenShown;
        set
        {
            if (Options.HasSavedTranslationsOnboardingBaloonBeenShown != value)
            {
                Options.HasSavedTranslationsOnboardingBaloonBeenShown = value;
                repository.Save();
            }
        }
    }

    public DateTimeOffset DocumentTranslationTabPromotionBannerCloseTimestamp
    {
        get => Options.DocumentTranslationTabPromotionBannerCloseTimestamp;
        set
        {
            // DateTimeOffset equality compares the UTC instant, so the same moment given with
            // another offset counts as unchanged and is not saved.
            if (Options.DocumentTranslationTabPromotionBannerCloseTimestamp != value)
            {
                Options.DocumentTranslationTabPromotionBannerCloseTimestamp = value;
                repository.Save();
            }
        }
    }
}
