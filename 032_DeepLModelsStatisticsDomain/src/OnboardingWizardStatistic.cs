/*
 * Immutable record of one onboarding wizard action, which its constructor always tags with
 * ViewOpenedKind.OnboardingWizard. The caller picks an Action and may also give the Step it
 * happened on and the reason quick translate closed; both default to Unspecified. All three values
 * are fixed at construction through get-only properties.
 */
namespace DeepL.Models.Statistics.Domain;

public class OnboardingWizardStatistic : ViewTrackingStatistic
{
    /// <summary>
    /// Inside this class Action names this enum and hides System.Action; Unspecified is 0, so an
    /// unset value reads as Unspecified.
    /// </summary>
    public enum Action
    {
        Unspecified,
        OnboardingFlowStarted,
        OnboardingSkippedDueToRegistryPolicy,
        OnboardingFlowClosed,
        OnboardingPageShown,
        ClickedLoginOnLoginPage,
        ClickedSignUpOnLoginPage,
        ClickedSkipOnLoginPage,
        ShortcutPressedOnTranslateShortcutPage,
        QuickTranslateOpenedOnTranslateShortcutPage,
        QuickTranslateClosedOnTranslateShortcutPage,
        QuickTranslateTextReplacedOnTranslateShortcutPage,
        QuickTranslateTranslationFailedOnTranslateShortcutPage,
        ContinueClickedOnTranslateShortcutPage,
        Greetings,
        TryTextTranslation,
        TryFileTranslation,
        GeneralSettings,
        CycleTargetLanguage,
        TranslateSelectedText,
        KeyboardSetup,
        ContextMenuSetup,
        ClipboardCandidatesSetup,
        QuickTranslateAccess,
        QuickTranslateShortcut,
        QuickTranslateTaskBar,
        QuickTranslateClose,
        QuickTranslateCopyTranslation,
        QuickTranslateFeatureUsed,
        QuickTranslateInsertTranslation,
    }

    public enum Step
    {
        Unspecified,
        BlockFreeUsageLogin,
        Login,
        TranslateShortcutPageTextSelection,
        TranslateShortcutPageShortcutPressed,
        TranslateShortcutPageQuickTranslateOpen,
        TranslateShortcutPageContinue,
        Welcome,
        TextTranslation,
        DocumentTranslation,
        Shortcut,
        QuickTranslateAccess,
        Finished,
    }

    /// <summary>
    /// This enum has no conversion to QuickTranslateStatistic.CloseType, and its numbers differ:
    /// UserClickedCloseButton is 1 here but 3 there, so casting by number would turn it into
    /// UserPressedCloseShortcut.
    /// </summary>
    public enum QuickTranslateCloseReason
    {
        Unspecified,
        UserClickedCloseButton,
        UserClickedXButton,
        UserPressedCloseShortcut,
        LostFocus,
        Close,
        Hide,
        Expire,
        Error,
        WindowLostFocus,
    }

    /// <summary>
    /// Tracks a user action in the onboarding wizard
    /// </summary>
    /// <param name="action">The action that was performed</param>
    /// <param name="onStep">the onboarding step on which the action was performed</param>
    public OnboardingWizardStatistic(Action action, Step onStep = Step.Unspecified, QuickTranslateCloseReason quickTranslateCloseReason = QuickTranslateCloseReason.Unspecified)
        : base(ViewOpenedKind.OnboardingWizard)
    {
        this.UserAction = action;
        this.OnStep = onStep;
        this.QuickTranslateClosingReason = quickTranslateCloseReason;
    }

    /// <summary>
    /// These properties are get-only, so changing a value means building a new statistic.
    /// </summary>
    public Action UserAction { get; }
    public Step OnStep { get; }
    public QuickTranslateCloseReason QuickTranslateClosingReason { get; }
}
