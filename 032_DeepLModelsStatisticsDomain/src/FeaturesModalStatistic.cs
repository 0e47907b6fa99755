using System;
using DeepL.Models.Statistics;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// This statistic is raised/set when the features modal is opened/closed, etc.
/// </summary>
public class FeaturesModalStatistic : ViewTrackingStatistic
{
    /// <summary>
    /// The chosen action to open site (if the site will be opened as a result).
    /// </summary>
    public Action UserAction { get; }

    public OpenedFrom From { get; }

    /// <summary>
    /// Opened from defaults to Unspecifed and the view to FeaturesModal, so a bare action logs
    /// under the modal itself.
    /// </summary>
    public FeaturesModalStatistic(Action action, OpenedFrom from = OpenedFrom.Unspecifed, ViewOpenedKind source = ViewOpenedKind.FeaturesModal) : base(source)
    {
        UserAction = action;
        From = from;
    }


    /// <summary>
    ///     User actions that will be tracked within the features modal
    /// </summary>
    public enum Action
    {
        Unspecified,
        Opened,
        Closed,
        ShortcutPageClicked,
        InsertPageClicked,
        DictionaryAndAltenativesPageClicked,
        ScreenCapturePageClicked,
        DocumentTranslationPageClicked,
        GlossaryPageClicked,
        FormalityPageClicked,
        WritePageClicked,
        ShortcutPageSettingsClicked,
        ScreenCapturePageSettingsClicked,
        WritePageTryWriteProClicked,
        Appeared,
        PurchaseClicked,
        TrialExpiredPurchaseClicked,
        Buy,
        Back,
        ValueExpanded,
        GetTrialClicked,
        InactiveSubscription,
        Scrolled,
        TrialExpiredInactiveSubscription,
        TrialExpiredScrolled,
        TrialExpiredLearnMoreClicked,
    }

    /// <summary>
    /// Indicates what triggered the features modal to open
    /// </summary>
    public enum OpenedFrom
    {
        /// <summary>
        /// The spelling Unspecifed is part of the name; it is also used as the default in the
        /// constructor.
        /// </summary>
        Unspecifed,
        BurgerMenu,
        Toolbar,
        Onboarding,
        Nudge,
        ImageTranslation,
        ImageTranslationError,
        WriteToolbar,
        DockMenuBar,
        Main,
        Settings,
        ScreenCapture,
        MiniWindow,
        Welcome,
        TranslationHistory,
    }
}
