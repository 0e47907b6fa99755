using System.Globalization;
using System.Reactive;

namespace DeepL.Models.OptionsHandling;

/// <summary>
/// The user's choices that the settings pages and dialogs keep.
/// </summary>
public interface IUserPreferencesHandling
{
    /// <summary>
    /// Emits after IsScreenCaptureEnabled or the screen capture key has changed.
    /// </summary>
    IObservable<Unit> ObserveScreenCaptureChanges { get; }

    bool IsScreenCaptureEnabled { get; set; }

    /// <summary>
    /// Languages the text in screen captures and PDFs is detected in.
    /// </summary>
    IEnumerable<CultureInfo> ScreenCaptureLanguages { get; }

    string DocTransLastTargetLanguage { get; set; }

    string[] RecentlyUsedDocTransTargetLanguages { get; set; }
}
