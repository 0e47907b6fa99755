/*
 * Holds the persisted sunset state: the current phase, which defaults to the enum's zero value,
 * and two tab notification-dot flags that start false.
 */
using System.Text.Json.Serialization;
using DeepL.Models.OptionsHandling;
using DeepL.Utilities.Json;

namespace DeepL.Persistence.Option.SunsetSavedTranslations;

public sealed record SunsetSavedTranslationConfiguration
{
    [AllowInLog]
    public SunsetSavedTranslationsPhase CurrentPhase { get; set; } = 0;

    [AllowInLog]
    public bool IsSavedTabNotificationDotVisible { get; set; } = false;

    [AllowInLog]
    public bool IsHistoryTabNotificationDotVisible { get; set; } = false;
}
