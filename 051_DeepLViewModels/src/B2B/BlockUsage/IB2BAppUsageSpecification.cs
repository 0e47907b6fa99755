namespace DeepL.ViewModels.B2B.BlockUsage;

/// <summary>
/// Whether the app may be used by the current user where the organisation blocks its free use.
/// </summary>
public interface IB2BAppUsageSpecification
{
    bool IsAllowed();
}
