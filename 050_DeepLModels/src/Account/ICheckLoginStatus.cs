namespace DeepL.Models.Account;

/// <summary>
/// Receives the login status the translator web page reports.
/// </summary>
public interface ICheckLoginStatus
{
    /// <summary>
    /// A page that is logged out while the app is signed in ends the app's session too; the
    /// reason text is kept for the involuntary-logout message.
    /// </summary>
    void CheckLoginStatus(bool isLoggedIn, string logoutReasonText);
}
