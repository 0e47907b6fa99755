/*
 * Shows the notice that the document quota is reached, given the count of remaining translations.
 */
namespace DeepL.ViewModels.DocumentTranslation.Display.Quota
{
    public interface IDisplayDocumentQuotaReachedView
    {
        void Show(long remainingTranslations);
    }
}
