using DeepL.Models.Statistics;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
///     This statistic contains all info interesting about an insert action.
///     Details: Within this class you'll find all properties that specify an "insert" (e.g. its origin/type/success...)
/// </summary>
public class InsertStatistic : ViewTrackingStatistic
{
    #region Values and Properties
    public string ProcessName { get; }
    public InsertTrigger Trigger { get; }
    public bool WasSuccessful { get; }

    /// <summary>
    /// Records where the text was inserted, how the insert was started and whether it worked.
    /// </summary>
    public InsertStatistic(ViewOpenedKind viewOpenedKind, string processName = "", InsertTrigger trigger = InsertTrigger.Unspecified, bool wasSuccessful = true) 
        : base(viewOpenedKind)
    {
        ProcessName = processName;
        Trigger = trigger;
        WasSuccessful = wasSuccessful;
    }
    #endregion

    /// <summary>
    /// Unspecified is the default value of this enum.
    /// </summary>
    public enum InsertTrigger
    {
        Unspecified,
        Click,
        Shortcut,
        DownloadTranslation,
        InputTranslation,
    }
}
