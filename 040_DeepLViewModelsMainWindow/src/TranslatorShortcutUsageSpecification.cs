/*
 * Checks whether the user's features still grant access to the translator product. If they do not,
 * it logs the reason and refuses the shortcut; the shortcut observer calls it before any other
 * check on a capture.
 */
using DeepL.Models.Oidc.Api;
using DeepL.Utilities.Logging;

namespace DeepL.ViewModels.MainWindow;

/// <inheritdoc />
public class TranslatorShortcutUsageSpecification : ITranslatorShortcutUsageSpecification
{
    private readonly ICurrentUserFeatures currentUserFeatures;
    private readonly ILogger              logger;
    /// <inheritdoc />
    public TranslatorShortcutUsageSpecification(ICurrentUserFeatures currentUserFeatures, ILogger logger)
    {
        this.currentUserFeatures = currentUserFeatures;
        this.logger              = logger;
    }

    /// <inheritdoc />
    public bool IsAllowed()
    {
        // This is the only condition checked; access is read fresh from the current user features
        // on every call.
        if (!currentUserFeatures.UserFeatures.CanAccessProduct(UserProduct.OneSubscriptionTranslator))
        {
            logger.Info("Aborting translation request for admin deactivated Text Translator feature");
            return false;
        }

        return true;
    }
}
