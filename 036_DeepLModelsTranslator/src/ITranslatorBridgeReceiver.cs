/*
 * Callbacks that a browser-hosted translator invokes on the host application, covering delivery of
 * translated text, login status, analytics events, opening pages or links, saving history items
 * and starting screen capture.
 */
namespace DeepL.Models.Translator
{
    public interface ITranslatorBridgeReceiver
    {
        /// <summary>
        /// Receives the target text and its language info together in one string.
        /// </summary>
        void ApplyTranslatedText(string targetTextAndLangInfo);
        void BrowserInitialized(string jsonReply);
        void CopyTranslatedText(string targetTextAndLangInfo);
        void LogoutUser();
        void OnLoginStatusChecked(bool isLoggedIn, string logoutReasonText);
        void OnTranslationReady(string newTargetText);
        void OnTranslationRequested();
        void OpenProPage(object parameters);
        /// <summary>
        /// Answers the caller synchronously with the host's version number.
        /// </summary>
        string RequestVersionNumber();
        void OnTranslatorAnalyticsEvent(object @event);
        void OpenUrl(string url, string target, bool isRelative, string utmMedium);
        void OnSourceTextChanged(string newSourceText);
        bool SaveTranslation(object serializedHistoryItem);
        void ShowTranslations();
        bool HasSavedTranslations();
        void StartScreenCapture();
    }
}
