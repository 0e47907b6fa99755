/*
 * Captures one step of detecting text in a screen capture: the action, what triggered it, the
 * image size and the languages considered. It can also hold a character count, a confidence and an
 * OCR language. The single constructor always sets the view kind to the screen capture.
 */
using System;
using System.Globalization;
using DeepL.Models.Statistics;
namespace DeepL.Models.Statistics.Domain;

public class ImageTextDetectionStatistic : ViewTrackingStatistic
{
    #region Values and Properties

    /// <summary>
    /// What was the user action for this statistic? What does it belong to?
    /// </summary>
    public Action UserAction { get; }

    public Trigger UserTrigger { get; }
    public int ImageWidth { get; }
    public int ImageHeight { get; }
    public CultureInfo[] DetectionLanguages { get; }
    public int? CharacterCount { get; }
    public float? Confidence { get; }
    public CultureInfo OcrLanguage { get; }

    #endregion
    
    /// <summary>
    /// Count, confidence and OCR language stay null unless passed. Width and height are stored
    /// without any range check.
    /// </summary>
    public ImageTextDetectionStatistic(Action action, Trigger trigger, int imageWidth, int imageHeight,
        CultureInfo[] detectionLanguages, int? characterCount = null, float? confidence = null, CultureInfo ocrLanguage = null) 
        : base(ViewOpenedKind.CaptureScreen)
    {
        UserAction = action;
        UserTrigger = trigger;
        ImageWidth = imageWidth;
        ImageHeight = imageHeight;
        // The array is stored by reference, so later changes made by the caller show through here.
        DetectionLanguages = detectionLanguages;
        CharacterCount = characterCount;
        Confidence = confidence;
        OcrLanguage = ocrLanguage;
    }

    public enum Action
    {
        TextDetectionStarted,
        TextDetectionSuccessful,
        DetectionSuccess,
        DetectionFailure,
    }

    public enum Trigger
    {
        Unspecified,
        Shortcut,
        Translator,
        ImageTranslation,
        ImageTranslationFailed,
        TrayIcon,
        Translate,
        Copy,
        HoverSpell,
        Settings,
        AutoTranslate,
    }
}
