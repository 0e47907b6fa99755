using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace DeepL.ViewModels.Ocr.Display;

/// <summary>
///     Represents an image text detector.
/// </summary>
/// <typeparam name="T">The type of the image text detector source.</typeparam>
public interface IImageTextDetector<in T> where T : IImageTextDetectorSource, IDisposable {
    /// <summary>
    ///     Detects text from an image asynchronously.
    /// </summary>
    /// <param name="source">The image source.</param>
    /// <param name="detectionLanguages">The list of languages to use for detection.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that completes with the detection result.</returns>
    Task<ImageTextDetectionResult> DetectTextFromImageAsync(
        T                                source,
        IEnumerable<CultureInfo> detectionLanguages,
        CancellationToken                cancellationToken = default);
}
