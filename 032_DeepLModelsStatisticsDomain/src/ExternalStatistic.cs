using DeepL.Models.Statistics;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
///     Contains the statistic that the user has received an external payload, e.g. a deep link
/// </summary>
public sealed class ExternalStatistic : ViewTrackingStatistic
{
    public string Payload { get; }

    /// <summary>
    /// The payload, such as a deep link, is stored exactly as received.
    /// </summary>
    public ExternalStatistic(string payload, ViewOpenedKind viewOpenedKind = ViewOpenedKind.Browser) : base(viewOpenedKind)
    {
        Payload = payload;
    }
}
