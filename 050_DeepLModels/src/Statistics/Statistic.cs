using DeepL.Models.ABExperimentation;

namespace DeepL.Models.Statistics;

/// <summary>
/// Base of every statistic event. The enrichers fill instance, session and client information before
/// the statistic is converted and sent.
/// </summary>
public abstract class Statistic
{
    public Guid InstanceId { get; set; }

    public Guid SessionId { get; set; }

    /// <summary>
    /// When the event occurred (UTC), taken at construction.
    /// </summary>
    public DateTime Time { get; } = DateTime.UtcNow;

    public ClientInformation ClientInformation { get; } = new();

    /// <summary>
    /// The A/B experiments the user takes part in, sent along with the event.
    /// </summary>
    public IReadOnlyList<IAbExperiment> ActiveExperiments { get; set; } = [];

    /// <summary>
    /// False for statistics that carry nothing worth sending.
    /// </summary>
    public virtual bool ShouldBeSent => true;
}
