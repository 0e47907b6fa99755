/*
 * Maps an onboarding wizard statistic onto the Windows analytics message. The action picks the
 * event id, and then exactly one of two payloads is attached. Closing the quick-translate access
 * hint gets OnboardingWizardQuickTranslateCloseData with its reason. Every other action, including
 * unlisted ones, gets OnboardingWizardData with the current wizard step. Unlisted enum values map
 * to None.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;
using ActionType = DeepL.Models.Statistics.Domain.OnboardingWizardStatistic.Action;
using CloseReasonType = DeepL.Models.Statistics.Domain.OnboardingWizardStatistic.QuickTranslateCloseReason;
using EventIDType = DeepL.Pb.Analytics.Windows.EventID;
using Step = DeepL.Models.Statistics.Domain.OnboardingWizardStatistic.Step;

namespace DeepL.Rpc.Statistics.Mappers;

/// <summary>
/// Holds no state, and Apply is its only member.
/// </summary>
public class OnboardingWizardStatisticMapper : IStatisticMapper<OnboardingWizardStatistic>
{
    public void Apply(OnboardingWizardStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        // The quick-translate actions map to event ids with different suffixes.
        // QuickTranslateAccess becomes AccessShowed, QuickTranslateShortcut and
        // QuickTranslateTaskBar become AccessShortcut and AccessTaskbar, and QuickTranslateClose
        // becomes AccessHide.
        statisticToSend.EventId = statisticToMap.UserAction switch
        {
            ActionType.Greetings => EventIDType.WdOnboardingWizardGreetings,
            ActionType.TryTextTranslation => EventIDType.WdOnboardingWizardTryTextTranslation,
            ActionType.TryFileTranslation => EventIDType.WdOnboardingWizardTryFileTranslation,
            ActionType.GeneralSettings => EventIDType.WdOnboardingWizardGeneralSettings,
            ActionType.CycleTargetLanguage => EventIDType.WdOnboardingWizardCycleTargetLanguage,
            ActionType.TranslateSelectedText => EventIDType.WdOnboardingWizardTranslateSelectedText,
            ActionType.KeyboardSetup => EventIDType.WdOnboardingWizardKeyboardSetup,
            ActionType.ContextMenuSetup => EventIDType.WdOnboardingWizardContextMenuSetup,
            ActionType.ClipboardCandidatesSetup => EventIDType.WdOnboardingWizardClipboardCandidatesSetup,
            ActionType.QuickTranslateAccess => EventIDType.WdOnboardingWizardQuickTranslateAccessShowed,
            ActionType.QuickTranslateShortcut => EventIDType.WdOnboardingWizardQuickTranslateAccessShortcut,
            ActionType.QuickTranslateTaskBar => EventIDType.WdOnboardingWizardQuickTranslateAccessTaskbar,
            ActionType.QuickTranslateClose => EventIDType.WdOnboardingWizardQuickTranslateAccessHide,
            _ => EventIDType.None
        };

        // Checked after the event id is set, so the close event still gets
        // WdOnboardingWizardQuickTranslateAccessHide.
        if (statisticToMap.UserAction == ActionType.QuickTranslateClose)
        {
            // QuickTranslateClosingReason is read only on this branch and is ignored for every
            // other action.
            statisticToSend.OnboardingWizardQuickTranslateCloseData = new OnboardingWizardQuickTranslateCloseData
            {
                OnboardingWizardQuickTranslateCloseReason = statisticToMap.QuickTranslateClosingReason switch
                {
                    CloseReasonType.Close => OnboardingWizardQuickTranslateCloseReason.Close,
                    CloseReasonType.Hide => OnboardingWizardQuickTranslateCloseReason.Hide,
                    CloseReasonType.Expire => OnboardingWizardQuickTranslateCloseReason.Expire,
                    CloseReasonType.Error => OnboardingWizardQuickTranslateCloseReason.Error,
                    _ => OnboardingWizardQuickTranslateCloseReason.None,
                }
            };
            // Returning early leaves OnboardingWizardData unset for this action, so OnStep is
            // never read when the hint closes.
            return;
        }

        // Reached for every action except QuickTranslateClose, including actions that mapped to
        // EventID.None.
        statisticToSend.OnboardingWizardData = new OnboardingWizardData
        {
            OnboardingWizardStep = statisticToMap.OnStep switch
            {
                Step.Welcome => OnboardingWizardStep.Welcome,
                Step.TextTranslation => OnboardingWizardStep.TextTranslation,
                Step.DocumentTranslation => OnboardingWizardStep.DocumentTranslation,
                Step.Shortcut => OnboardingWizardStep.Shortcut,
                Step.QuickTranslateAccess => OnboardingWizardStep.QuickTranslateAccess,
                Step.Finished => OnboardingWizardStep.Finished,
                _ => OnboardingWizardStep.None
            }
        };
    }
}
