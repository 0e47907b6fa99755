namespace DeepL.ViewModels.Account.Display;

/// <summary>
/// How the login view asks for the user's credentials.
/// </summary>
public enum DisplayLoginRequestViewModel
{
    UsernameAndPassword
}
