namespace DeepL.Models.OptionsHandling;

/// <summary>
/// How far the retirement of saved translations has gone for this user.
/// </summary>
public enum SunsetSavedTranslationsPhase
{
    NotStarted = 0,
    Announced = 1,
    Sunset = 2
}
