/*
 * Decides from user features and feature gates whether the voice tab is available and whether its
 * B variant applies. The variant check builds on the availability check. Gates-loaded
 * notifications are passed straight through so callers can re-evaluate once gates arrive.
 */
using DeepL.Models.FeatureGates;
using DeepL.Models.Oidc.Api;
using DeepL.Utilities.DI;

namespace DeepL.ViewModels.MainWindow;

internal sealed class VoiceTabEligibility : IVoiceTabEligibility, IContainerInstance
{
    private readonly IFeatureGatesManager featureGatesManager;

    public VoiceTabEligibility(IFeatureGatesManager featureGatesManager)
    {
        this.featureGatesManager = featureGatesManager;
    }

    public System.IObservable<System.Reactive.Unit> ObserveGatesLoaded => featureGatesManager.ObserveGatesLoaded;

    public bool IsVariantBFor(UserFeatures userFeatures)
    {
        // Variant B requires full availability plus its own gate, so users without the tab never
        // count as variant B.
        return IsVoiceTabAvailableFor(userFeatures) && featureGatesManager.IsOn(FeatureGate.VoiceNavTabVariantB);
    }

    public bool IsVoiceTabAvailableFor(UserFeatures userFeatures)
    {
        // All four conditions must hold: voice features come from the backend, translator service
        // is Premium, at least one voice service is active, and both release gates are on.
        return userFeatures.Voice.IsFromBackend
               && userFeatures.Translator.ServiceLevel == UserFeaturesServiceLevel.Premium
               && HasAnyVoiceService(userFeatures.Voice)
               && AreGatesOn();
    }

    private bool AreGatesOn()
    {
        return featureGatesManager.IsOn(FeatureGate.FrontendVoiceRelease)
               && featureGatesManager.IsOn(FeatureGate.VoiceNavTab);
    }

    private static bool HasAnyVoiceService(UserFeaturesVoice voice)
    {
        return HasService(voice.MeetingsServiceLevel)
               || HasService(voice.ConversationsServiceLevel)
               || HasService(voice.ConversationsTextTranslateServiceLevel);
    }

    private static bool HasService(UserFeaturesServiceLevel level)
    {
        // Only Premium and Trial count as having a service; every other level does not.
        return level is UserFeaturesServiceLevel.Premium or UserFeaturesServiceLevel.Trial;
    }
}
