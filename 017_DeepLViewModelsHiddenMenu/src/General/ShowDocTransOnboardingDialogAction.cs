/*
 * Supplies a hidden-menu entry whose action shows the document translation onboarding through the
 * display service passed to its constructor.
 */
using System;

using DeepL.ViewModels.Onboarding.Display;

namespace DeepL.ViewModels.HiddenMenu.General;

/// <summary>
/// Action: Display the Document Translation onboarding dialog.
/// </summary>
internal class ShowDocTransOnboardingDialogAction : IShowDialogAction
{
    public string Caption => "Onboarding (Document Translation)";

    public Action Action { get; }

    public ShowDocTransOnboardingDialogAction(IDisplayOnboardingDocTrans displayOnboardingDocTrans)
    {
        // Binds the method without calling it, so each invocation of Action calls Display on this
        // same injected instance.
        Action = displayOnboardingDocTrans.Display;
    }
}
