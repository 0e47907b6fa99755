namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// Represents a statistic about a user's usage of local notifications.
/// </summary>
public class LocalNotificationStatistic : Statistic
{
    public string Topic { get; }
    public LocalNotificationStatisticKind Kind { get; }

    /// <summary>
    /// Both topic and kind are stored as given; a null topic is not checked.
    /// </summary>
    public LocalNotificationStatistic(string topic, LocalNotificationStatisticKind kind)
    {
        Topic = topic;
        Kind = kind;
    }
}
