using System.Globalization;
using System.Reactive;
using DeepL.Models.DocumentTranslation.Pdf;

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
    /// The virtual-key code of the key that starts a screen capture.
    /// </summary>
    int ScreenCaptureKey { get; set; }

    /// <summary>
    /// Languages the text in screen captures and PDFs is detected in.
    /// </summary>
    IEnumerable<CultureInfo> ScreenCaptureLanguages { get; }

    /// <summary>
    /// Unknown until the user chose to remember a choice.
    /// </summary>
    PdfTranslateStrategy PdfTranslateStrategy { get; set; }

    string DocTransLastTargetLanguage { get; set; }

    string[] RecentlyUsedDocTransTargetLanguages { get; set; }
}
