/*
 * Persists user-facing preferences on the shared options entity and announces screen capture
 * changes. Changes to the screen capture switch and key are saved first and then pushed to
 * ObserveScreenCaptureChanges, so subscribers react to persisted values. The PDF strategy is saved
 * without any notification. The document translation target language properties delegate to the
 * instance preferences, so both interfaces read and write one stored value.
 */
using System.Globalization;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DeepL.Models.DocumentTranslation.Pdf;
using DeepL.Models.OptionsHandling;
using DeepL.Persistence.Option.Entities;
using DeepL.Utilities.DI;

namespace DeepL.Persistence.Option.Handling;

/// <summary>
/// Each change is saved at once. The document translation languages are the same stored values
/// the instance preferences give.
/// </summary>
internal sealed class UserPreferencesHandling : IUserPreferencesHandling, IContainerInstance, IDisposable
{
    private readonly IRepository<Options> repository;
    private readonly IInstancePreferencesHandling instancePreferences;
    /// <summary>
    /// Emits Unit with no payload; subscribers read the new values from the properties.
    /// </summary>
    private readonly Subject<Unit> screenCaptureChanges = new();

    private Options Options => repository.Entity;

    public UserPreferencesHandling(IRepository<Options> repository, IInstancePreferencesHandling instancePreferences)
    {
        this.repository = repository;
        this.instancePreferences = instancePreferences;
    }

    public IObservable<Unit> ObserveScreenCaptureChanges => screenCaptureChanges.AsObservable();

    public bool IsScreenCaptureEnabled
    {
        get => Options.IsScreenCaptureEnabled;
        set
        {
            if (Options.IsScreenCaptureEnabled != value)
            {
                Options.IsScreenCaptureEnabled = value;
                repository.Save();
                // Emits only after a real change has been saved, on the caller's thread, because a
                // Subject calls its observers synchronously.
                screenCaptureChanges.OnNext(Unit.Default);
            }
        }
    }

    public int ScreenCaptureKey
    {
        get => Options.ScreenCaptureKey;
        set
        {
            if (Options.ScreenCaptureKey != value)
            {
                Options.ScreenCaptureKey = value;
                repository.Save();
                screenCaptureChanges.OnNext(Unit.Default);
            }
        }
    }

    /// <summary>
    /// Stored names that are no culture are skipped.
    /// </summary>
    public IEnumerable<CultureInfo> ScreenCaptureLanguages
        => Options.ScreenCaptureLanguages
                  .Select(name => CultureInfo.GetCultures(CultureTypes.AllCultures).FirstOrDefault(culture => culture.Name == name))
                  .OfType<CultureInfo>()
                  .ToList();

    public PdfTranslateStrategy PdfTranslateStrategy
    {
        get => Options.PdfTranslateStrategy;
        set
        {
            if (Options.PdfTranslateStrategy != value)
            {
                Options.PdfTranslateStrategy = value;
                repository.Save();
            }
        }
    }

    public string DocTransLastTargetLanguage
    {
        get => instancePreferences.DocTransLastTargetLanguage;
        set => instancePreferences.DocTransLastTargetLanguage = value;
    }

    /// <summary>
    /// Passes the array through unchanged; the instance preferences save it on every assignment.
    /// </summary>
    public string[] RecentlyUsedDocTransTargetLanguages
    {
        get => instancePreferences.RecentlyUsedDocTransTargetLanguages;
        set => instancePreferences.RecentlyUsedDocTransTargetLanguages = value;
    }

    /// <summary>
    /// After disposal the subject throws ObjectDisposedException on OnNext, so the screen capture
    /// setters must not change values after this call.
    /// </summary>
    public void Dispose() => screenCaptureChanges.Dispose();
}
