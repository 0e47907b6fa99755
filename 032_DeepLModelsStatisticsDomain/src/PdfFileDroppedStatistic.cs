/*
 * Marks a dropped PDF file in whichever view the caller names.
 */
namespace DeepL.Models.Statistics.Domain;

public class PdfFileDroppedStatistic : ViewTrackingStatistic
{
    public PdfFileDroppedStatistic(ViewOpenedKind viewOpenedKind) : base(viewOpenedKind)
    {
    }
}
