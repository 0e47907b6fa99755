namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// Contains the statistic of the amount of documents translated.
/// This is a pro statistic and should be logged under that pro user.
/// </summary>
public class DocumentTranslationAmountStatistic : ViewTrackingStatistic
{
    /// <summary>
    /// How many documents were translated in this batch?
    /// </summary>
    public int DocumentAmount { get; }

    /// <summary>
    /// The count is stored as given and not checked, so zero or a negative value would pass.
    /// </summary>
    public DocumentTranslationAmountStatistic(ViewOpenedKind viewOpenedKind, int documentAmount) : base(viewOpenedKind)
    {
        DocumentAmount = documentAmount;
    }
}
