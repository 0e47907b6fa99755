using System;
using DeepL.Models.Statistics;
using System.Globalization;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// This statistic is created when any image-related action is tracked
/// </summary>
public class ImageTranslationStatistic : ViewTrackingStatistic
{
    #region Values and Properties
    
    /// <summary>
    /// Determines which action happened
    /// </summary>
    public Action UserAction { get; }

    /// <summary>
    /// The trigger of the action (if not applicable: unspecified)
    /// </summary>
    public Trigger UserTrigger { get; }

    /// <summary>
    /// The type of error (optional)
    /// </summary>
    public ErrorCase Error { get; }
    
    /// <summary>
    /// The file extension of the selected/dropped image
    /// </summary>
    public string FileExtension { get; }

    public long? FileSizeBytes { get; }

    /// <summary>
    /// The source language of the translation (selected by the user)
    /// </summary>
    public CultureInfo SelectedSourceLanguage { get; }

    /// <summary>
    /// The target language of the translation (selected by the user)
    /// </summary>
    public CultureInfo SelectedTargetLanguage { get; }

    /// <summary>
    /// How many characters we extracted from the image
    /// </summary>
    public int? DetectedTextLength { get; }

    #endregion

    #region Constructor

    /// <summary>
    /// Detected text length defaults to 0, not null, so leaving it out reports zero characters.
    /// </summary>
    public ImageTranslationStatistic(Action userAction, Trigger userTrigger = Trigger.Unspecified, ErrorCase error = ErrorCase.Unspecified, 
        string fileExtension = null, long? fileSizeBytes = null, CultureInfo selectedSourceLanguage = null, CultureInfo selectedTargetLanguage = null, int? detectedTextLength = 0) 
        : base(ViewOpenedKind.ImageTranslator)
    {
        UserAction = userAction;
        UserTrigger = userTrigger;
        Error = error;
        FileExtension = fileExtension;
        FileSizeBytes = fileSizeBytes;
        SelectedSourceLanguage = selectedSourceLanguage;
        SelectedTargetLanguage = selectedTargetLanguage;
        // Holds null only when a caller passes null explicitly.
        DetectedTextLength = detectedTextLength;
    }
    #endregion
    
    #region Image-Translation Action and Error Enumerations

    public enum Action
    {
        /// <summary>
        /// Detection start, success and failure are recorded as separate events.
        /// </summary>
        ImageFileTextDetectionStarted,
        ImageFileTextDetectionSuccessful,
        ImageFileTextDetectionFailed,
        UploadButtonClicked,
        NudgeClosed,
        TranslateClick,
        TranslationError,
        TranslationSuccess,
        ShowImageInBrowser,
        PageShown,
    }

    /// <summary>
    /// Unspecified is the default for events that carry no error.
    /// </summary>
    public enum ErrorCase
    {
        Unspecified,
        Generic,
        NoTextFound,
        DetectedTextTooLong,
        FilesizeTooLarge,
    }

    /// <summary>
    /// Tells a picked file from a dropped one; Unspecified is used when neither applies.
    /// </summary>
    public enum Trigger
    {
        Unspecified,
        SelectedFile,
        DroppedFile,
        Drag,
        Copy,
    }

    #endregion
}
