namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// Unspecified is the value 0 and is also the fallback when a banner tab has no mapping.
/// </summary>
public enum ViewOpenedKind
{
    Unspecified,
    Translator,
    DocumentTranslator,
    Settings,
    Login,
    OnboardingWizard,
    OnboardingLogin,
    OnboardingFeatures,
    OnboardingDocumentTranslator,
    ProxyUserCredentials,
    Favorites,
    History,
    CaptureScreen,
    PdfConsent,
    UpdateNotification,
    FeaturesModal,
    SignUpWebView,
    Write,
    ImageTranslator,
    LoginWall,
    InactiveSubscriptionWarning,
    Assistant,
    FeatureIntroduction,
}
