namespace DeepL.Models.OptionsHandling;

public interface ISunsetSavedTranslationsHandling
{
    /// <summary>
    /// Emits once for each change of CurrentPhase.
    /// </summary>
    IObservable<System.Reactive.Unit> ObserveSunsetSavedTranslationsChanges { get; }

    SunsetSavedTranslationsPhase CurrentPhase { get; set; }

    bool IsSavedTabNotificationDotVisible { get; set; }

    bool IsHistoryTabNotificationDotVisible { get; set; }
}
