using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Windows.Graphics.Imaging;
using Windows.Media.Ocr;

namespace DeepL.Views.Ocr;

/// <summary>
/// Reads text from an image with the OCR engine of Windows. The languages are tried in the given
/// order; the first one Windows has an engine for that finds text is used.
/// </summary>
internal class WindowsOcrImageTextDetector : IImageTextDetector
{
    public async Task<ImageTextDetectionResult> DetectTextFromImageAsync(Image image, IEnumerable<CultureInfo> detectionLanguages, CancellationToken cancellationToken = default)
    {
        using var softwareBitmap = await ToSoftwareBitmapAsync(image);
        foreach (var culture in detectionLanguages)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var language = new Windows.Globalization.Language(culture.Name);
            if (!OcrEngine.IsLanguageSupported(language))
                continue;

            var engine = OcrEngine.TryCreateFromLanguage(language);
            if (engine is null)
                continue;

            var result = await engine.RecognizeAsync(softwareBitmap).AsTask(cancellationToken);
            if (result.Lines.Count > 0)
                // The engine gives no confidence.
                return ImageTextDetectionResult.Success(result.Lines.Select(line => line.Text).ToList(), culture, -1);
        }

        return ImageTextDetectionResult.Failed();
    }

    private static async Task<SoftwareBitmap> ToSoftwareBitmapAsync(Image image)
    {
        using var stream = new MemoryStream();
        image.Save(stream, ImageFormat.Png);
        stream.Position = 0;
        var decoder = await BitmapDecoder.CreateAsync(stream.AsRandomAccessStream());
        return await decoder.GetSoftwareBitmapAsync(BitmapPixelFormat.Bgra8, BitmapAlphaMode.Premultiplied);
    }
}
