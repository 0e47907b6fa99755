using DeepL.Models.Statistics;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// Contains the statistic that a user exited the Windows App.
/// </summary>
public class AppQuitStatistic : Statistic
{
    /// <summary>
    /// Carries no fields; the event type alone marks that the app was quit.
    /// </summary>
    public AppQuitStatistic()
    {
    }
}
