/*
 * Local notification events; Display (0) and Displayed (2) are separate values, not aliases.
 */
namespace DeepL.Models.Statistics.Domain;

public enum LocalNotificationStatisticKind
{
    Display,
    Clicked,
    Displayed,
}
