/*
 * Declares the asynchronous, cancellable step that recognizes text in one image using a set of
 * candidate languages.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace DeepL.Views.Ocr;

public interface IImageTextDetector
{
    Task<ImageTextDetectionResult> DetectTextFromImageAsync(Image image, IEnumerable<CultureInfo> detectionLanguages, CancellationToken cancellationToken = default);
}
