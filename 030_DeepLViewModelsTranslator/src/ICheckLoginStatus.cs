namespace DeepL.ViewModels.Translator
{
    public interface ICheckLoginStatus
    {
        /// <summary>
        /// Called with the translator page's login status; logoutReasonText is empty unless the
        /// page was signed out.
        /// </summary>
        void CheckLoginStatus(bool isLoggedIn, string logoutReasonText);
    }
}
