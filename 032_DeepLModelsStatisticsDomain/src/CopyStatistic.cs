using DeepL.Models.Statistics;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// This statistic contains all info interesting about a copy action. It is set whenever the user copies
/// either the full translation to clipboard or a partial selection to clipboard.
/// </summary>
public class CopyStatistic : ViewTrackingStatistic
{
    public CopyTrigger Trigger { get; }
    public CopySelection Selection { get; }

    /// <summary>
    /// Records a copy of the full or partial translation, and whether a click or a shortcut started
    /// it.
    /// </summary>
    public CopyStatistic(ViewOpenedKind viewOpenedKind, CopyTrigger trigger = CopyTrigger.Unspecified, CopySelection selection = CopySelection.Unspecified) : base(viewOpenedKind)
    {
        Trigger = trigger;
        Selection = selection;
    }

    public enum CopyTrigger
    {
        /// <summary>
        /// Unspecified comes first, so it is the default when no trigger is given.
        /// </summary>
        Unspecified,
        Click,
        Shortcut,
        Button,
    }

    public enum CopySelection
    {
        Unspecified,
        FullText,
        PartialText,
        LanguageOne,
        LanguageTwo,
    }
}
