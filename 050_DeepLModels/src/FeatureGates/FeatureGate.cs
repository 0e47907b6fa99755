namespace DeepL.Models.FeatureGates;

/// <summary>
/// Release gates of features; each is served under its own name.
/// </summary>
public enum FeatureGate
{
    FrontendVoiceRelease,
    VoiceNavTab,
    VoiceNavTabVariantB
}
