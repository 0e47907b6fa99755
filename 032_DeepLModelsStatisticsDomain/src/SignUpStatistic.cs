/*
 * Immutable record of a sign-up flow action, tagged with ViewOpenedKind.SignUpWebView.
 */
namespace DeepL.Models.Statistics.Domain;

public class SignUpStatistic : ViewTrackingStatistic
{
    public enum Action
    {
        SignUpSuccessful,
        LoginClicked,
        ClickedSignUpCombinedButton,
        ClickedSignUpImageButton,
        ClickedSignUpForStartButton,
        ClickedImageTranslationSignUpButton,
        ClickedImageTranslationUpgradePlanButton,
        GoToLogin,
        SignUpSucceeded,
        /// <summary>
        /// SignUpStarted equals ClickedSignUpForStartButton (4); SignUpSuccessful (0) and
        /// SignUpSucceeded (8) are distinct values.
        /// </summary>
        SignUpStarted = ClickedSignUpForStartButton,
    }

    public SignUpStatistic(Action userAction)
        : base(ViewOpenedKind.SignUpWebView)
    {
        this.UserAction = userAction;
    }

    public Action UserAction { get; }
}
