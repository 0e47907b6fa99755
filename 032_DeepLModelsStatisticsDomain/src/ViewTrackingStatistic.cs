/*
 * Abstract base for statistics tied to a view; each subclass passes the view kind once, and it
 * stays fixed after construction.
 */
namespace DeepL.Models.Statistics.Domain;

public abstract class ViewTrackingStatistic : Statistic
{
    public ViewOpenedKind ViewOpenedKind { get; }

    protected ViewTrackingStatistic(ViewOpenedKind viewOpenedKind)
    {
        this.ViewOpenedKind = viewOpenedKind;
    }
}
