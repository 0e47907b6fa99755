namespace DeepL.Models.FeatureUsageHistory;

/// <summary>
/// The features whose use is recorded.
/// </summary>
public enum Features
{
    QuickTranslate,
    QuickTranslateOpened,
    QuickTranslateReplace,
}
