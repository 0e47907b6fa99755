namespace DeepL.ViewModels.Ocr.Display;

/// <summary>
///     Represents the possible outcomes of a screen capture operation.
/// </summary>
public enum ScreenCaptureResultCase {
    /// <summary>
    ///     The result case is not specified.
    /// </summary>
    Unspecified = 0,

    /// <summary>
    ///     The screen capture operation was successful.
    /// </summary>
    Success,

    /// <summary>
    ///     The screen capture operation was cancelled by the user.
    /// </summary>
    Cancelled,

    /// <summary>
    ///     Another instance of the screen capture view is already running.
    /// </summary>
    AlreadyRunning,

    /// <summary>
    ///     The screen capture operation was not allowed.
    /// </summary>
    NotAllowed,

    /// <summary>
    ///     The screen capture operation is pending login.
    /// </summary>
    LoginPending,

    /// <summary>
    ///     No source languages are available for text recognition.
    /// </summary>
    NoLanguagesAvailable,

    /// <summary>
    ///     An error occurred during the screen capture operation.
    /// </summary>
    Error
}
