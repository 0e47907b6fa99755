namespace DeepL.Models.FeatureUsageHistory;

/// <summary>
/// Records that a feature was used.
/// </summary>
public interface IFeatureUsageHistory
{
    void RecordUsage(Features feature);
}
