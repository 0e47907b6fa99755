namespace DeepL.ViewModels.Ocr.Display;

/// <summary>
///     Represents the possible triggers for the screen capture view.
/// </summary>
public enum ScreenCaptureViewTrigger {
    /// <summary>
    ///     Screen capture view was opened via OCR Shortcut.
    /// </summary>
    Shortcut,

    /// <summary>
    ///     Screen capture view was opened via Text Translator.
    /// </summary>
    TextTranslator,

    /// <summary>
    ///     Screen capture view was opened via Image Translator.
    /// </summary>
    ImageTranslator,

    /// <summary>
    ///     Screen capture view was opened via Image Translator after a failed translation attempt.
    /// </summary>
    ImageTranslatorFailed,

    /// <summary>
    ///     Screen capture view was opened via Tray Icon.
    /// </summary>
    TrayIcon
}
