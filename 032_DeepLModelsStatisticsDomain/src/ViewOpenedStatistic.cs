/*
 * Records that a view opened; the view kind is its only data.
 */
namespace DeepL.Models.Statistics.Domain;

public class ViewOpenedStatistic : ViewTrackingStatistic
{
    public ViewOpenedStatistic(ViewOpenedKind viewOpenedKind)
        : base(viewOpenedKind)
    {
    }
}
