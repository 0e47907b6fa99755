using DeepL.Models.Statistics;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
///     This statistic contains all info interesting about when the DLL - or the user - closes our protected window
/// </summary>
public sealed class ClosedStatistic : Statistic
{
    #region Properties and Values

    /// <summary>
    /// The process that the just closed window is connected to
    /// </summary>
    public string Process { get; set; }

    /// <summary>
    /// A closed event with no process name is never sent.
    /// </summary>
    public override bool ShouldBeSent => Process != null;

    #endregion

    /// <summary>
    /// Shallow copy: strings and other references are shared with the source.
    /// </summary>
    public ClosedStatistic Clone()
    {
        return (ClosedStatistic)MemberwiseClone();
    }

    /// <summary>
    /// Appends the process to the base text, leaving it empty when the process is null.
    /// </summary>
    public override string ToString()
    {
        return base.ToString() + ",Process:" + Process;
    }
}
