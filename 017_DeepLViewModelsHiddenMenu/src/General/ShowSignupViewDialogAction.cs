/*
 * Hidden-menu entry that opens the sign-up view and passes the hidden-menu campaign as its
 * parameter string.
 */
using DeepL.Models.Utm;
using DeepL.ViewModels.SignUp.Display;

namespace DeepL.ViewModels.HiddenMenu.General;

public class ShowSignupViewDialogAction : IShowDialogAction
{
    public ShowSignupViewDialogAction(IDisplaySignUpView displaySignUpView)
    {
        Action = () => displaySignUpView.Show(UtmCampaign.HiddenMenu.ToParameterString());
    }

    public string Caption => "Sign Up View";

    public System.Action Action { get; }
}
