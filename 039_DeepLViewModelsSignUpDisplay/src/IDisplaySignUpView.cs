/*
 * Declares the contract for a view that shows sign-up given a campaign string.
 */
namespace DeepL.ViewModels.SignUp.Display;

public interface IDisplaySignUpView
{
    /// <summary>
    /// The interface sets no rules on null or the string's format.
    /// </summary>
    void Show(string utmCampaign);
}
